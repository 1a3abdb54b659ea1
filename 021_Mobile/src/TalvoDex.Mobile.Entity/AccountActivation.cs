/*
 * Carries the data for an account activation: user name, password, a checkout flag, activation
 * details, and the ActivateAccountOTPRequest with its response.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Mobile.Entity
{
    public class AccountActivation
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool IsCheckout { get; set; }
        public ActivationInformation ActivationInformation { get; set; }
        public ActivateAccountOTPRequest ActivateAccountOTPRequest { get; set; }
        public ActivateAccountOTPResponse ActivateAccountOTPResponse { get; set; }
    }
}
