/*
 * Returns one scheduled task along with the base response fields.
 */
using Evmeria.Core.Api.Enums;

namespace Evmeria.Core.Api
{
    public class ScheduledTaskResponse : DataResponseBase
    {
        public ScheduledTask Entity { get; set; }
    }
}
