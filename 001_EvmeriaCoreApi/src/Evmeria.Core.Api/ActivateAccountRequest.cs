/*
 * Carries the username and one-time password used to activate an account.
 */
namespace Evmeria.Core.Api
{
    public class ActivateAccountRequest : AccountRequest
    {
        public string Username { get; set; }
        public string OTP { get; set; }
    }
}
