/*
 * Logoff result with a Datamap container for additional fields beyond the base error data.
 */
using Evmeria.Core.Shared;

namespace Evmeria.Core.Api
{
    public class LogOffResponse : DataResponseBase
    {
        /// <summary>
        /// Additional fields.
        /// </summary>
        public Container Datamap { get; set; } = new Container();
    }
}
