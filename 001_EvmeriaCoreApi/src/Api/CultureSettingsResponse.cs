using System;
using Evmeria.Core.Configuration.Settings;

namespace Evmeria.Core.Api
{
    /// <summary>
    /// Represents a response with the server's culture settings
    /// </summary>
    public class CultureSettingsResponse : DataResponseBase
    {
        /// <summary>
        /// Gets or sets the client request date time for evaluating client and server datetimes
        /// </summary>
        public DateTime ClientRequestDateTime { get; set; }
    }
}
