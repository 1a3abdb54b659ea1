/*
 * First step of the account-status verification flow, built on VerifyAccountViewModelBase. On
 * appearing it sets the screen's texts, hides the customer-service option, enables the animation
 * and names VerifyAccountAccountStatusCompletedView as the view for the completed step. It then
 * lets the base run its appearing logic. Verification codes are requested with
 * SendToRegisteredDataAsync.
 */
using Evmeria.Core.Api;
using Evmeria.Core.FrontOffice.Interfaces;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using Microsoft.AppCenter.Crashes;
using TalvoDex.Mobile.Shared.Resources;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class VerifyAccountAccountStatusViewModel : VerifyAccountViewModelBase
    {
        private readonly ISendVerificationCodeService _sendVerificationCodeService;

        public VerifyAccountAccountStatusViewModel(IVerificationCodeService verificationCodeService, ICustomerService customerService, ISecurityService securityService, ICustomerCacheService customerCacheService, IApplicationMonitoringService applicationMonitoringService, ISecurityCodeService securityCodeService, ICustomerSignUpService customerSignUpService, ISendVerificationCodeService sendVerificationCodeService, ILoginService loginService, ISMSServiceRetriever sMSServiceRetriever) :
            base(verificationCodeService, customerService, securityService, customerCacheService, applicationMonitoringService, securityCodeService, customerSignUpService, loginService, sMSServiceRetriever)
        {
            _sendVerificationCodeService = sendVerificationCodeService;
        }

        public override Task OnViewAppearingAsync()
        {
            TitleText = AppResources.VerifyAccountAccountStatus_TitleText;
            MessageText = AppResources.VerifyAccountVerifyAccountAccountStatus_MessageText;
            ShowCustomerService = false;
            VerificationCompletedViewName = ViewNames.VerifyAccountAccountStatusCompletedView;
            ShowLottieAnimation = true;

            return base.OnViewAppearingAsync();
        }

        /// <summary>
        /// Requests a code with SendToRegisteredDataAsync. A response with no errors and a
        /// successful payload yields the returned SendCodeDTO tagged with the chosen method; any
        /// other result gives null.
        /// </summary>
        protected override async Task<SendCodeDTO> ComputeValidationCodeAsync(SendCodeDTO sendCode, SendMethod method = SendMethod.SMSandEmail)
        {
            try
            {
                var response = await _sendVerificationCodeService.SendToRegisteredDataAsync(new SendCodeRequestDTO { Parameters = sendCode, NotificationType = Core.Shared.Enums.NotificationGenericType.VerificationCode });
                if(!response.Data.HasErrors && response.Data.Payload.Successful)
                {
                    var sendCodeResult = (SendCodeDTO)response.Data.Payload.Entity;
                    sendCodeResult.Method = method;
                    return sendCodeResult;
                }

                return null;
            }
            catch (Exception ex)
            {
                // Exceptions are logged to App Center Crashes and turned into a null result, so
                // callers see a failed send instead of an exception.
                Crashes.TrackError(ex, new Dictionary<string, string> { { "VerifyAccountChangePasswordViewModel", "ComputeValidationCodeAsync" } });
                return null;
            }
        }
    }
}
