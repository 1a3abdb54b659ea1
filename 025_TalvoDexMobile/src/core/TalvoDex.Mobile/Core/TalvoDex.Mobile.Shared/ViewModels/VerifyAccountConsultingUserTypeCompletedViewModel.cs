/*
 * Handles the code-entry screen of consulting-user email verification. When the view appears it
 * sets fixed Spanish texts. Verification goes through VerifyAccountViewModelBase, and when the
 * code is accepted it marks the signed-in account's user as a validated consulting user through
 * CustomerHelper and then makes MainView the root page. Resending builds a 2FA login request from
 * the email in the current SendCode, keeps the newly returned code and toggles
 * ResendCodeProcessing while it runs.
 */
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Mobile.Core.Interfaces;
using Microsoft.AppCenter.Crashes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Entity;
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
    class VerifyAccountConsultingUserTypeCompletedViewModel : VerifyAccountViewModelBase
    {
        #region Consturctor
        public VerifyAccountConsultingUserTypeCompletedViewModel(IVerificationCodeService verificationCodeService,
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
            // This async override has no awaits, so it completes as soon as the texts are set, and
            // base.OnViewAppearingAsync is not called.
            SetPropertiesView();
        }
        private void SetPropertiesView()
        {
            ExcecuteFunc(() =>
            {
                VerifyCompletedTitleText = "Verificación de cuenta";
                VerifyCompletedMessageText = "Hemos enviado un código de verificación a tu cuenta de correo.";
                VerifyButtonText = "Verificar";
                VerifyCompletedShowLottieAnimation = true;
            });
        }
        protected override async Task<bool> VerifyAsync()
        {
            // The account is fetched only when the base check passes, so a rejected code skips
            // both marking the user and navigating.
            var isVerifyCode = await base.VerifyAsync();
            if (isVerifyCode)
            {
                await ExcecuteFuncAsync(async () =>
                {
                    // The user id comes from the security service's current account and not from
                    // SendCode, so the validated flag is tied to whoever is signed in.
                    var account = await _securityService.GetAccountAsync();

                    CustomerHelper.SetConsultingUserValidate(new ConsultingUserValidate
                    {
                        UserId = account.User.Id,
                        Validated = true
                    });

                    // MainView becomes the root only after the validated flag has been stored.
                    _navigationService.SetRootPage(ViewNames.MainView, true);
                });

            }

            return true;
        }
        #region Resend Code
        protected async override Task ReSendCodeAsync()
        {
            // Besides the work itself, ExcecuteFuncAsync receives a setter and getter for
            // ResendCodeProcessing and ExceptionHandlerHelper.HandleConnectionException for this
            // resend.
            await ExcecuteFuncAsync(async () =>
           {
               // Only the email of the current SendCode is reused, so SendCode must already be
               // set. The previous screen passes it in under Variables.SendCode.
               var customerAuthentication = new LoginWith2FARequestDTO
               {
                   Email = SendCode.Email
               };
               // The second argument is false here and true in the first send. A null result keeps
               // the old SendCode and shows no alert.
               var sendCode = await SendValidationCodeProcess2FAAsync(customerAuthentication, false);
               if (sendCode is not null)
               {
                   // The new code replaces the previous SendCode before the confirmation alert is
                   // shown.
                   SendCode = sendCode;
                   await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", "Hemos enviado un nuevo código a tu correo.");
               }
           }, (bool IsBusy) => { ResendCodeProcessing = IsBusy; }, () => ResendCodeProcessing, ExceptionHandlerHelper.HandleConnectionException);
        }
        #endregion
        #endregion
    }
}
