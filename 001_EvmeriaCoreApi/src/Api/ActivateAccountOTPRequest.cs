/*
 * OTP request whose Type always reads ActivateAccount, whatever is assigned.
 */
using Evmeria.Core.Shared.Enums;

namespace Evmeria.Core.Api
{
    public class ActivateAccountOTPRequest : OTPRequest
    {
        public override OTPType Type => OTPType.ActivateAccount;
    }
}
