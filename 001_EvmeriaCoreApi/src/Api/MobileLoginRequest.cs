/*
 * Login request for mobile clients, adding nothing to LoginRequest.
 */
namespace Evmeria.Core.Api
{
    public class MobileLoginRequest : LoginRequest
    {
    }
}
