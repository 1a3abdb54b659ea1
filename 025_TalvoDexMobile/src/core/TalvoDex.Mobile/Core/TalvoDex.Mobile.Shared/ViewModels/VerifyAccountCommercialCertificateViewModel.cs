/*
 * Drives the first step of commercial certificate verification. It sets the title, message and
 * animation, hides the customer-service option and sets VerificationCompletedViewName to the
 * completed screen before the base appearance logic runs. Codes are requested through
 * SendToRegisteredDataAsync with a temporary activation notification type, and failures are turned
 * into null. The base class receives every constructor argument except the send-code service,
 * which is kept in its own field.
 */
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Mobile.Core.Interfaces;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    class VerifyAccountCommercialCertificateViewModel : VerifyAccountViewModelBase
    {
        #region Fields
        /// <summary>
        /// Kept here because the base constructor does not receive it; only
        /// ComputeValidationCodeAsync uses it.
        /// </summary>
        private readonly ISendVerificationCodeService _sendVerificationCodeService;
        #endregion
        #region Consturctor
        public VerifyAccountCommercialCertificateViewModel(IVerificationCodeService verificationCodeService,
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
            // The properties are set before base.OnViewAppearingAsync runs, so the base appearance
            // logic sees this screen's texts and completed-view name and not earlier values.
            SetPropertiesView();
            await base.OnViewAppearingAsync();
        }
        private void SetPropertiesView()
        {
            TitleText = AppResources.VerifyAccountCommercialCertificate_TitleText;
            MessageText = AppResources.VerifyAccountCommercialCertificate_MessageText;
            ShowCustomerService = false;
            // Points to the completed screen, whose view model closes two modal pages after a
            // successful verification.
            VerificationCompletedViewName = ViewNames.VerifyAccountCommercialCertificateCompletedView;
            ShowLottieAnimation = true;
        }

        /// <summary>
        /// On success this returns the response entity with Method set to the requested method. It
        /// returns null on errors, on an unsuccessful payload or when an exception is thrown.
        /// </summary>
        protected async override Task<SendCodeDTO> ComputeValidationCodeAsync(SendCodeDTO sendCode, SendMethod method = SendMethod.All)
        {
            try
            {
                // This screen calls SendToRegisteredDataAsync, while the completed view model
                // calls SendAsync. The incoming sendCode is passed as the request's Parameters
                // unchanged.
                var response = await _sendVerificationCodeService.SendToRegisteredDataAsync(new SendCodeRequestDTO()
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
                // The exception is logged to App Center Crashes and turned into null, so a caller
                // cannot tell a thrown failure from a rejected request.
                var parameters = new Dictionary<string, string> { { nameof(VerifyAccountChangePasswordViewModel), nameof(ComputeValidationCodeAsync) } };
                Crashes.TrackError(ex, parameters);
                return null;
            }
        }
        #endregion
    }
}
