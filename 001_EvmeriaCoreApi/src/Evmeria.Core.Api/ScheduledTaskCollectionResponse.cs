/*
 * Returns a list of scheduled tasks along with the base response fields.
 */
using Evmeria.Core.Api.Enums;

namespace Evmeria.Core.Api
{
    public class ScheduledTaskCollectionResponse : DataResponseBase
    {
        public ScheduledTaskCollection EntityCollection { get; set; }
    }
}
