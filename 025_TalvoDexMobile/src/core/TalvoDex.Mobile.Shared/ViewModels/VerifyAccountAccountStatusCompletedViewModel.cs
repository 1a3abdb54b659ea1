/*
 * Final step of the account-status verification flow, built on VerifyAccountViewModelBase. On
 * appearing it fills the completion title, message and button texts and enables the animation,
 * then defers to the base. After a successful base verification it pops two modals and broadcasts
 * the result through MessagingCenter under Variables.VerifyAccountAccountStatusCompleted. Codes
 * are requested with ISendVerificationCodeService.SendAsync.
 */
using Evmeria.Core.Api;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using Microsoft.AppCenter.Crashes;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class VerifyAccountAccountStatusCompletedViewModel : VerifyAccountViewModelBase
    {
        private readonly ISendVerificationCodeService _sendVerificationCodeService;

        public VerifyAccountAccountStatusCompletedViewModel(IVerificationCodeService verificationCodeService, ICustomerService customerService, ISecurityService securityService, ICustomerCacheService customerCacheService, IApplicationMonitoringService applicationMonitoringService, ISecurityCodeService securityCodeService, ICustomerSignUpService customerSignUpService, ISendVerificationCodeService sendVerificationCodeService, ILoginService loginService, ISMSServiceRetriever sMSServiceRetriever) :
            base(verificationCodeService, customerService, securityService, customerCacheService, applicationMonitoringService, securityCodeService, customerSignUpService, loginService, sMSServiceRetriever)
        {
            _sendVerificationCodeService = sendVerificationCodeService;
        }

        public override Task OnViewAppearingAsync()
        {
            VerifyCompletedTitleText = AppResources.VerifyAccountAccountStatusCompleted_TitleText;
            VerifyCompletedMessageText = AppResources.VerifyAccountAccountStatusCompleted_MessageText;
            VerifyButtonText = AppResources.VerifyAccountAccountStatusCompleted_ButtonText;
            VerifyCompletedShowLottieAnimation = true;

            return base.OnViewAppearingAsync();
        }

        /// <summary>
        /// When base verification fails, the method returns false with no navigation and no
        /// message. On success it pops the top two modals before sending, so subscribers receive
        /// true after this view and the one beneath it have closed.
        /// </summary>
        protected override async Task<bool> VerifyAsync()
        {
            var result = await base.VerifyAsync();
            if (!result) return false;
            await _navigationService.PopModalAsync();
            await _navigationService.PopModalAsync();
            MessagingCenter.Send(this, Variables.VerifyAccountAccountStatusCompleted, result);

            return result;
        }

        /// <summary>
        /// Returns the server's SendCodeDTO stamped with the requested method. It returns null when
        /// the response has errors or is unsuccessful, and also when the call throws; exceptions
        /// are logged to App Center Crashes and are not rethrown.
        /// </summary>
        protected override async Task<SendCodeDTO> ComputeValidationCodeAsync(SendCodeDTO sendCode, SendMethod method = SendMethod.SMSandEmail)
        {
            try
            {
                var response = await _sendVerificationCodeService.SendAsync(new SendCodeRequestDTO { Parameters = sendCode, NotificationType = Core.Shared.Enums.NotificationGenericType.VerificationCode });
                if (!response.Data.HasErrors && response.Data.Payload.Successful)
                {
                    // The payload entity is cast directly to SendCodeDTO, so a payload of another
                    // type would throw and take the catch path.
                    var sendCodeResult = (SendCodeDTO)response.Data.Payload.Entity;
                    sendCodeResult.Method = method;
                    return sendCodeResult;
                }

                return null;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> { { "VerifyAccountChangePasswordViewModel", "ComputeValidationCodeAsync" } });
                return null;
            }
        }
    }
}
