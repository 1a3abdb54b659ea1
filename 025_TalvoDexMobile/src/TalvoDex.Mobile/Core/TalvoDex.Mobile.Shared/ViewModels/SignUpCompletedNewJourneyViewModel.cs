/*
 * Activates a newly signed-up account with a one-time code. NavigateParameters stores the code
 * message and the AccountActivation, which every later command reads, and tracks the verification
 * attempt. ActivateAccountCommand sends the username and entered code; on success it either logs
 * in with the stored credentials or sends the user to LoginView. The resend command asks for a new
 * code with the stored request and keeps the response on the same AccountActivation object. Login
 * errors reach SecurityService_OnLoginException while the view is showing.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.AppCenter.Crashes;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class SignUpCompletedNewJourneyViewModel : SecureViewModelBase
    {
        private readonly ISMSServiceRetriever _sMSServiceRetriever;
        /// <summary>
        /// Set only by NavigateParameters; ValidationCodeAsync, ReSendValidationCodeAsync and
        /// AuthenticateAsync all read it.
        /// </summary>
        private AccountActivation _accountActivation;
        private bool _resendCodeProcessing;

        public ICommand SendVerificationCodeCommand { get; }
        public ICommand CloseSignupCompletedCommand { get; }
        public ICommand ActivateAccountCommand { get; }

        public SignUpCompletedNewJourneyViewModel(
            ISecurityService securityService,
            ICustomerCacheService customerCacheService,
            IApplicationMonitoringService applicationMonitoringService,
            ISMSServiceRetriever sMSServiceRetriever) :
            base(securityService, applicationMonitoringService, customerCacheService)
        {
            _sMSServiceRetriever = sMSServiceRetriever;

            // Subscribes to incoming OTP messages at construction; ReSendValidationCodeAsync
            // subscribes again on each resend.
            OTPHelper.Subscribe<string>(this, HandleReceivedOTP, _sMSServiceRetriever);

            SendVerificationCodeCommand = new Command(async () =>
            {
                await ReSendValidationCodeAsync();
            });

            // Chooses where to go from the startup setting: B2C goes to StartupWithoutSignInView,
            // and any other value goes to LoginView. The login handler is removed first in both
            // cases.
            CloseSignupCompletedCommand = new Command(() =>
            {
                var startupViewSettings = AppSettingsHelper.StartupViewSetting;
                UnsubscribeEvents();

                if (startupViewSettings.Equals(StartupViewEnum.B2C))
                {
                    _navigationService.SetRootPage(ViewNames.StartupWithoutSignInView);
                    return;
                }

                _navigationService.SetRootPage(ViewNames.LoginView);
            });

            ActivateAccountCommand = new Command(async () =>
            {
                await ValidationCodeAsync();
            });
        }

        public string MessageValidationCode { get; set; }

        public bool ResendCodeProcessing
        {
            get => _resendCodeProcessing;
            set => SetProperty(ref _resendCodeProcessing, value);
        }

        public override async Task OnViewAppearingAsync()
        {
            // Matched by UnsubscribeEvents in OnViewDisappearingAsync, so the handler is attached
            // only while the view is showing.
            _securityService.OnLoginException += SecurityService_OnLoginException;
            await base.OnViewAppearingAsync();
        }

        public override Task OnViewDisappearingAsync()
        {
            UnsubscribeEvents();
            return base.OnViewDisappearingAsync();
        }

        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            MessageValidationCode = navigationParameters.GetValue<string>(Variables.ValidationCodeMessage);
            _accountActivation = navigationParameters.GetValue<AccountActivation>(Variables.AccountActivation);

            // Reads ActivationInformation right away, so the passed AccountActivation must carry
            // it.
            _applicationMonitoringService.TrackIntentVerificationAccount(_accountActivation.ActivationInformation.MaskedEmail,
                                                                        _accountActivation.ActivationInformation.MaskedPhoneNumber);
        }

        /// <summary>
        /// INACTIVE_USER gets its own alert, and any other login error gets the
        /// wrong-user-or-password alert. A null anywhere along Response.Data.Payload.Error is
        /// caught and reported. The alerts are started without being awaited.
        /// </summary>
        private void SecurityService_OnLoginException(LoginExceptionEventArgs loginExceptionEventArgs)
        {
            try
            {
                if (loginExceptionEventArgs.Response.Data.Payload.Error.Equals("INACTIVE_USER"))
                {
                    _deviceCommunicatorService.PopupAlertAsync("Autenticación", "Tu cuenta esta inactiva, ponte en contácto con servicio al cliente.");
                    return;
                }
                _deviceCommunicatorService.PopupAlertAsync("Autenticación", "No es posible autenticar el usuario, por favor verifica el usuario y la contraseña.");
            }
            catch (Exception ex)
            {
                _deviceCommunicatorService.PopupAlertAsync("Autenticación", AppResources.Application_Error_Message);
                Crashes.TrackError(ex, new System.Collections.Generic.Dictionary<string, string> { { "SignUpCompletedNewJourneyViewModel", "SecurityService_OnLoginException" } });
            }
        }

        private async Task ValidationCodeAsync()
        {
            // An empty code is rejected before ExcecuteFuncAsync, so no request is sent.
            if (ValidationCode.IsNullOrWhiteSpace())
            {
                await _deviceCommunicatorService.PopupAlertAsync("Activar mi cuenta", "Olvidaste ingresar tu código de validación, por favor inténtalo nuevamente.", "Aceptar");
                return;
            }

            await ExcecuteFuncAsync(async () =>
            {
                var activateRequest = new ActivateAccountRequest
                {
                    Username = _accountActivation.UserName,
                    OTP = ValidationCode
                };

                var response = await _securityService.ActivateAccountAsync(activateRequest);

                // Three outcomes: valid response without payload errors activates; valid response
                // with payload errors shows the server's text; an invalid response shows a fixed
                // text. Both failure outcomes track a failed verification.
                if (response.IsValidResponse())
                {
                    if (response.Data.Payload.HasErrors.Equals(false))
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Activar mi cuenta", "Excelente, tu cuenta se ha activado con éxito bienvenido a la Tienda.");

                        _applicationMonitoringService.TrackSuccessVerificationAccount(_accountActivation.ActivationInformation.MaskedEmail,
                                                                        _accountActivation.ActivationInformation.MaskedPhoneNumber);

                        // Logs in automatically only when both username and password were passed
                        // in; otherwise the user has to sign in on LoginView.
                        if (_accountActivation != null && !_accountActivation.UserName.IsNullOrEmpty() && !_accountActivation.Password.IsNullOrEmpty())
                        {
                            await AuthenticateAsync();
                        }
                        else
                        {
                            UnsubscribeEvents();
                            _navigationService.SetRootPage(ViewNames.LoginView);
                        }

                        return;
                    }

                    // Shows ErrorDescription, or Error when ErrorDescription is null.
                    await _deviceCommunicatorService.PopupAlertAsync("Activar mi cuenta", response.Data.Payload.ErrorDescription ?? response.Data.Payload.Error);

                    _applicationMonitoringService.TrackFailedVerificationAccount(_accountActivation.ActivationInformation.MaskedEmail,
                                                                        _accountActivation.ActivationInformation.MaskedPhoneNumber);
                }
                else
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Activar mi cuenta", "Ocurrió un error al validar tu código de activación, por favor inténtalo nuevamente.");

                    _applicationMonitoringService.TrackFailedVerificationAccount(_accountActivation.ActivationInformation.MaskedEmail,
                                                                        _accountActivation.ActivationInformation.MaskedPhoneNumber);
                }
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// The two extra lambdas give ExcecuteFuncAsync write and read access to
        /// ResendCodeProcessing as its busy flag, named IsBusy in the setter. Connection errors go
        /// to HandleConnectionException.
        /// </summary>
        private async Task ReSendValidationCodeAsync()
        {
            await ExcecuteFuncAsync(async () =>
            {
                OTPHelper.Subscribe<string>(this, HandleReceivedOTP, _sMSServiceRetriever);
                // Clears the previous code before a new one is requested.
                ValidationCode = string.Empty;

                // Reuses the request stored on _accountActivation. When the response is not valid,
                // nothing is stored and no alert is shown.
                var response = await _securityService.GenerateActivateAccountOTPAsync(_accountActivation.ActivateAccountOTPRequest);

                if (response.IsValidResponse())
                {
                    _accountActivation.ActivateAccountOTPResponse = response.Data.Payload;
                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Hemos enviado un nuevo código para activar tu cuenta.");
                }

            }, (bool IsBusy) =>
            {
                ResendCodeProcessing = IsBusy;
            }, () =>
            {
                return ResendCodeProcessing;
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// Builds the login request from the stored credentials. If authentication does not
        /// succeed, the method returns without navigating or alerting. If the customer lookup
        /// fails, the user is logged off again.
        /// </summary>
        private async Task AuthenticateAsync()
        {
            var loginRequest = ApiHelper.GetLoginRequest(_accountActivation.UserName, _accountActivation.Password);

            await _securityService.AuthenticateAsync(loginRequest);

            var isAuthenticated = await _securityService.IsAuthenticatedAsync();

            if (isAuthenticated)
            {
                var branchOffice = await CustomerHelper.GetBranchOfficeAsync();

                var customerResponse = await _customerCacheService.GetAsync(branchOffice.Id);

                if (!customerResponse.Success)
                {
                    await _securityService.LogOffAsync();

                    await _deviceCommunicatorService.PopupAlertAsync("Autenticación", "No fue posible validar el usuario, por favor inténtalo nuevamente.", "Aceptar");

                    return;
                }

                _customerCacheService.Save(customerResponse.CustomerActiveInformation);

                _applicationMonitoringService.TrackUserLogIn(_accountActivation.UserName);

                // Outside checkout, MainView becomes the root. In checkout, three modal pages are
                // popped to return to the page below them, and the login handler is left for
                // OnViewDisappearingAsync to remove.
                if (!_accountActivation.IsCheckout)
                {
                    UnsubscribeEvents();
                    _navigationService.SetRootPage(ViewNames.MainView);
                }
                else
                {
                    await _navigationService.PopModalAsync();
                    await _navigationService.PopModalAsync();
                    await _navigationService.PopModalAsync();
                }
            }
        }

        private void UnsubscribeEvents()
        {
            _securityService.OnLoginException -= SecurityService_OnLoginException;
        }
    }
}
