/*
 * Login request for access links, adding nothing to LoginRequest.
 */
namespace Evmeria.Core.Api
{
    public class AccessLinkLoginRequest : LoginRequest
    {
        public AccessLinkLoginRequest()
        {

        }
    }
}
