using Evmeria.Core.Api;
using Evmeria.Core.Shared;

namespace Evmeria.Core.Proxy.Services.Rest
{
    internal partial class RestSecurityProxy
    {
        /// <summary>
        /// The operation that authenticates each kind of login request, with the request as its payload.
        /// </summary>
        private static (string routeAddress, object body) GetHttpRequestData(LoginRequest request) => request switch
        {
            OAuthLoginRequest => (OperationNames.Security.OAuthAuthenticate, request),
            MobileLoginRequest => (OperationNames.Security.MobileAuthenticate, request),
            AccessLinkLoginRequest => (OperationNames.Security.AccessLinkAuthenticate, request),
            _ => (OperationNames.Security.Authenticate, request)
        };
    }
}
