/*
 * Sends Request objects as HTTP POSTs through HttpProxy, using the endpoint, timeout and SSL
 * emulation flag from the server settings named by the request. Each outgoing request is stamped
 * with a system definition id. That id comes from a resolved IPlatformService when there is one,
 * and from application settings otherwise. The synchronous Post overloads block on the
 * asynchronous ones.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Configuration;
using Evmeria.Core.Exception;
using Evmeria.Core.Extensions;
using Evmeria.Core.IoC;
using Evmeria.Core.Network.Enums;
using Evmeria.Core.Shared;
using System.Security.Cryptography.X509Certificates;

namespace Evmeria.Core.Network.Services.Rest
{
    public abstract class RestProxyBase : HttpProxy
    {
        protected readonly IPlatformService? _platformService;

        Guid SystemDefId
        {
            get
            {
                if (_platformService != null)
                    return _platformService.SystemDefId;

                return ConfigurationManager.AppSettings.SystemDefId;
            }
        }

        /// <summary>
        /// Resolved once per instance. A null result makes SystemDefId fall back to configuration.
        /// </summary>
        public RestProxyBase()
        {
            _platformService = DependencyLocator.GetInstance<IPlatformService>();
        }

        protected Task<string> PostAsync(Request request, ContentType contentTypeRequest = ContentType.Json)
        {
            return PostAsync<string>(request, contentTypeRequest);
        }

        protected Task<TResponse> PostAsync<TResponse>(Request request, ContentType contentTypeRequest = ContentType.Json)
        {
            var (server, url) = ApiHelper.GetServerSettings(request.ServerName);

            // A non-empty Url on the request overrides the configured one for this call only.
            string? serverUrl = request.Url.IsNullOrEmpty() ? url : request.Url;
            int timeout = server.EndPointConfiguration.Timeout;
            bool emulateSSL = server.EndPointConfiguration.EmulateSSLConnection;

            // This changes the caller's request object, so the id is still set on it after the
            // call.
            request.SystemDefId = SystemDefId;

            return PostAsync<TResponse>(serverUrl!, timeout, emulateSSL, request, (Headers?)null, contentTypeRequest);
        }

        protected string Post(Request request, ContentType contentTypeRequest = ContentType.Json)
        {
            return PostAsync(request, contentTypeRequest).GetAwaiter().GetResult();
        }

        protected TResponse Post<TResponse>(Request request, ContentType contentTypeRequest = ContentType.Json)
        {
            return PostAsync<TResponse>(request, contentTypeRequest).GetAwaiter().GetResult();
        }
    }
}
