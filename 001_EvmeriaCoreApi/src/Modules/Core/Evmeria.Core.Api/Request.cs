/*
 * Base envelope for API calls. It names the calling app, the target server and URL, the caller's
 * IP address and the system definition.
 */
using System;
using Evmeria.Core.Shared.Helpers;
using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Api
{
    public class Request
    {
        /// <summary>
        /// Culture comes from LocalizationHelper when the request is created and Data starts empty,
        /// so neither is null on a new request; Headers is also set up.
        /// </summary>
        public Request()
        {
            Culture = LocalizationHelper.GetCulture();
            Data = new DataRequest();
        }

        public string AppName { get; set; }

        public string ServerName { get; set; }

        public string Url { get; set; }

        public string RemoteIpAddress { get; set; }

        public Guid SystemDefId { get; set; }

        public Headers Headers { get; set; } = new Headers();

        public DataRequest Data { get; set; }

        public Culture Culture { get; set; }

        public DateTime DateTime { get; set; }
    }
}
