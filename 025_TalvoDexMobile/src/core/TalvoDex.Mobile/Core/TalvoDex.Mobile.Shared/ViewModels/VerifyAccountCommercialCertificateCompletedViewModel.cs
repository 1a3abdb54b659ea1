/*
 * Backs the screen shown after a commercial certificate verification code has been sent. When the
 * view appears it fills the completion texts from AppResources. It checks the entered code through
 * VerifyAccountViewModelBase, and on success it closes two modal pages and broadcasts the result
 * over MessagingCenter. Codes are requested through ISendVerificationCodeService.SendAsync with a
 * temporary activation notification type. The base class receives every constructor argument
 * except the send-code service, which is kept in its own field.
 */
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Variables = TalvoDex.Mobile.Services.Constants.Variables;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    class VerifyAccountCommercialCertificateCompletedViewModel : VerifyAccountViewModelBase
    {
        #region Fields
        /// <summary>
        /// Only ComputeValidationCodeAsync uses this field, because the base constructor does not
        /// take this service.
        /// </summary>
        private readonly ISendVerificationCodeService _sendVerificationCodeService;
        #endregion
        #region Consturctor
        public VerifyAccountCommercialCertificateCompletedViewModel(IVerificationCodeService verificationCodeService,
                                                ICustomerService customerService,
                                                Evmeria.Core.FrontOffice.Interfaces.ISecurityService securityService,
                                                ICustomerCacheService customerCacheService,
                                                IApplicationMonitoringService applicationMonitoringService,
                                                ISecurityCodeService securityCodeService,
                                                ICustomerSignUpService customerSignUpService,
                                                ISendVerificationCodeService sendVerificationCodeService,
                                                ILoginService loginService,
                                                ISMSServiceRetriever sMSServiceRetriever)
                                                : base(verificationCodeService,
                                                      customerService,
                                                      securityService,
                                                customerCacheService, applicationMonitoringService, securityCodeService, customerSignUpService, loginService, sMSServiceRetriever)
        {
            _sendVerificationCodeService = sendVerificationCodeService;
        }
        #endregion

        #region Methods
        public async override Task OnViewAppearingAsync()
        {
            SetPropertiesView();
            // Nothing asynchronous happens here: awaiting a completed task only satisfies the
            // async override, and base.OnViewAppearingAsync is not called.
            await Task.CompletedTask;
        }
        private void SetPropertiesView()
        {
            VerifyCompletedTitleText = AppResources.VerifyAccountCommercialCertificateCompleted_TitleText;
            VerifyCompletedMessageText = AppResources.VerifyAccountCommercialCertificateCompleted_MessageText;
            VerifyButtonText = AppResources.VerifyAccountCommercialCertificateComplete_ButtonText;
            VerifyCompletedShowLottieAnimation = true;
        }
        protected async override Task<bool> VerifyAsync()
        {
            var result = await base.VerifyAsync();
            // A failed base verification returns false at once, with no pages closed and no
            // message sent.
            if (!result)
            {
                return result;
            }
            // The two pops close the two topmost modal pages. The message goes out only after both
            // are gone, so anything listening acts once the modals have closed. Because this point
            // is reached only when result is true, the message always carries true.
            await _navigationService.PopModalAsync();
            await _navigationService.PopModalAsync();
            MessagingCenter.Send<VerifyAccountCommercialCertificateCompletedViewModel, bool>(this, Variables.VerifyAccountCommercialCertificateComplete, result);
            return result;
        }
        /// <summary>
        /// Returns the service's code entity with Method set to the requested send method. It
        /// returns null when the response has errors, the payload is unsuccessful or the call
        /// throws. The method argument, which defaults to SendMethod.All, is not sent to the
        /// service and only labels the returned code.
        /// </summary>
        protected async override Task<SendCodeDTO> ComputeValidationCodeAsync(SendCodeDTO sendCode, SendMethod method = SendMethod.All)
        {
            try
            {
                var response = await _sendVerificationCodeService.SendAsync(new SendCodeRequestDTO()
                {
                    Parameters = sendCode,
                    NotificationType = NotificationGenericType.UserTemporaryActivationCode
                });

                if (!response.Data.HasErrors && response.Data.Payload.Successful)
                {
                    var code = response.Data.Payload.Entity;
                    code.Method = method;
                    return code;
                }

                return null;
            }
            catch (Exception ex)
            {
                // The exception goes to App Center Crashes with a single key/value pair and is
                // then swallowed, so a caller gets the same null as for a rejected request.
                var parameters = new Dictionary<string, string> { { nameof(VerifyAccountChangePasswordViewModel), nameof(ComputeValidationCodeAsync) } };
                Crashes.TrackError(ex, parameters);
                return null;
            }
        }
        #endregion
    }
}
