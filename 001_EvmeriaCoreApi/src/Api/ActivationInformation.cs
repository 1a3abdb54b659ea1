/*
 * Activation contact details for login, each in plain and masked form.
 */
namespace Evmeria.Core.Api
{
    public class ActivationInformation
    {
        public string PhoneNumber { get; set; }
        public string Email { get; set; }

        public string MaskedPhoneNumber { get; set; }
        public string MaskedEmail { get; set; }
    }
}
