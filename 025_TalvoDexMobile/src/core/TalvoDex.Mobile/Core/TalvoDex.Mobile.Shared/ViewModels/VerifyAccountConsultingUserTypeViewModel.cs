/*
 * Drives the first screen of consulting-user verification, where only the email entry is enabled
 * and shown. Sending first checks the email format and then shows a loading indicator. It then
 * requests a 2FA code for that email through SendValidationCodeProcess2FAAsync, and if a code
 * comes back it opens the completed view modally with the code under Variables.SendCode. The
 * loading indicator is hidden by a callback passed to ExcecuteFuncAsync, and also in
 * SendValidationCodeAsync's catch block when sending throws. Closing the screen calls
 * LogOffAsync(false) and shows a generic alert if that fails.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core.Interfaces;
using Controls.UserDialogs.Maui;
using Microsoft.AppCenter.Crashes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using System;
using System.Threading.Tasks;
using Variables = TalvoDex.Mobile.Services.Constants.Variables;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    class VerifyAccountConsultingUserTypeViewModel : VerifyAccountViewModelBase
    {
        #region Consturctor
        public VerifyAccountConsultingUserTypeViewModel(IVerificationCodeService verificationCodeService,
                                                ICustomerService customerService,
                                                ISecurityService securityService,
                                                ICustomerCacheService customerCacheService,
                                                IApplicationMonitoringService applicationMonitoringService,
                                                ISecurityCodeService securityCodeService,
                                                ICustomerSignUpService customerSignUpService,
                                                ILoginService loginService,
                                                ISMSServiceRetriever sMSServiceRetriever)
                                                : base(verificationCodeService,
                                                      customerService,
                                                      securityService,
                                                      customerCacheService,
                                                      applicationMonitoringService,
                                                      securityCodeService,
                                                      customerSignUpService,
                                                      loginService,
                                                      sMSServiceRetriever)
        {
        }
        #endregion

        #region Methods
        public async override Task OnViewAppearingAsync()
        {
            // This async override has no awaits and does not call base.OnViewAppearingAsync.
            SetPropertiesView();
        }
        private void SetPropertiesView()
        {
            ExcecuteFunc(() =>
            {
                TitleText = "Verificación de cuenta";
                MessageText = "Te enviaremos un código de verificación por medio de correo para validar tu identidad.";
                // Email is enabled and the mobile number entry is both disabled and hidden, so
                // this flow offers only the email channel.
                EnableEmailEntry = true;
                EnableMobileNumberEntry = false;
                HiddeMobileNumberEntry = true;
                ShowLottieAnimation = true;
            });
        }
        protected override async Task SendVerificationCodeByMailAsync()
        {
            // An invalid email is rejected before the loading overlay appears, so this path has no
            // hud to hide.
            if (!Email.IsAnEmail())
            {
                await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", "El correo es incorrecto, por favor inténtalo nuevamente.");
                return;
            }

            // The loading indicator shown here has to be hidden again on each way out of the send
            // below.
            UserDialogs.Instance.ShowLoading("Un momento, estamos enviando tu información por correo.", MaskType.Clear);

            //Se trae el codigo por el medio de correo seleccionado
            await ExcecuteFuncAsync(async () =>
            {
                await SendValidationCodeAsync(SendMethod.Email);
            }, null,
            () =>
            {
                // This callback is passed as the third argument after a null second argument, and
                // it hides the loading indicator shown above.
                UserDialogs.Instance.HideHud();
            });
        }
        /// <summary>
        /// The method argument is not used: the request is always built from the Email property,
        /// whatever SendMethod is passed.
        /// </summary>
        protected async override Task SendValidationCodeAsync(SendMethod method = SendMethod.All)
        {
            try
            {
                var customerAuthentication = new LoginWith2FARequestDTO()
                {
                    Email = Email
                };

                // The second argument is true here and false in the completed screen's resend. A
                // null result issues no navigation, so the screen stays where it is.
                var sendCode = await SendValidationCodeProcess2FAAsync(customerAuthentication, true);
                if (sendCode is not null)
                {
                    // The completed screen reads this SendCode, including the email that its
                    // resend reuses.
                    await _navigationService.NavigateToModalAsync(ViewNames.VerifyAccountConsultingUserTypeCompletedView, new NavigationParameters { { Variables.SendCode, sendCode } }, false);
                }
            }
            catch (Exception ex)
            {
                // The hud is hidden here for exceptions thrown while sending. The alert shows the
                // full exception message with an empty second argument.
                UserDialogs.Instance.HideHud();
                await DisplayErroMessageAsync(ex.GetFullExceptionMessage(), string.Empty);
            }
        }


        protected async override Task CloseAsync()
        {
            await ExcecuteFuncAsync(async () =>
            {
                // Closing logs the user off. If that fails, the exception is replaced by a generic
                // retry alert instead of being shown.
                await LogOffAsync(false);
            }, (Exception ex) => _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", "Algo pasó al momento de procesar la información. Inténtalo nuevamente."));
        }
        #endregion
    }
}
