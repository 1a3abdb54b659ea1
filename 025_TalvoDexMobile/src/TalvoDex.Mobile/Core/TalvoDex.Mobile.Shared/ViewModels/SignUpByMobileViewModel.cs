/*
 * Signs a user in by mobile number in two steps. SendVerificationCodeAsync checks the typed number
 * against the configured length, gets a device token from the SMS retriever and asks the security
 * code service to send a code; on success it hides the send button and shows the start button.
 * LoginUserByMobileAsync then authenticates with the number as username and the entered code as
 * password, loads and caches the customer for the branch office, loads the cached cart and makes
 * MainView the root. The login-exception handler is attached each time the view appears and
 * detached when it disappears or after a successful login.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using CommunityToolkit.Mvvm.ComponentModel;
using Controls.UserDialogs.Maui;
using Microsoft.AppCenter.Crashes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class SignUpByMobileViewModel : SecureViewModelBase
    {
        private readonly IVerificationCodeService _verificationCodeService;
        private readonly ISecurityCodeService _securityCodeService;
        private readonly ISMSServiceRetriever _sMSServiceRetriever;
        private readonly IShoppingCartService _shoppingCartService;
        private readonly IShoppingCartCacheService _shoppingCartCacheService;
        /// <summary>
        /// Starts empty rather than null, so a first tap on send with nothing typed gets the "enter
        /// your number" alert instead of the length alert.
        /// </summary>
        private string _mobileNumber = string.Empty;
        private bool _resendCodeProcessing;
        /// <summary>
        /// Together with _showStartButtom, this decides which button the view shows:
        /// OnViewAppearingAsync shows send, and a successful send switches to start.
        /// </summary>
        private bool _showSendButtom;
        private bool _showStartButtom;
        
        
        public ICommand SendVerificationCodeCommand { get; }
        public ICommand CloseSignupCompletedCommand { get; }
        public ICommand LoginUserByMobileCommand { get; }

        public SignUpByMobileViewModel(
            IVerificationCodeService verificationCodeService,
            ISecurityService securityService,
            ICustomerCacheService customerCacheService,
            IApplicationMonitoringService applicationMonitoringService,
            ISecurityCodeService securityCodeService,
            ISMSServiceRetriever sMSServiceRetriever,
            IShoppingCartService shoppingCartService,
            IShoppingCartCacheService shoppingCartCacheService)
            : base(securityService, applicationMonitoringService, customerCacheService)
        {
            _verificationCodeService = verificationCodeService;
            _securityCodeService = securityCodeService;
            _sMSServiceRetriever = sMSServiceRetriever;
            _shoppingCartService = shoppingCartService;
            _shoppingCartCacheService = shoppingCartCacheService;

            // SendVerificationCodeAsync catches its own exceptions, so this lambda needs no try
            // block.
            SendVerificationCodeCommand = new Command(async () =>
            {
                await SendVerificationCodeAsync();
            });

            // Runs the modal pop through ExcecuteFuncAsync, so failures go through the base
            // class's handling.
            CloseSignupCompletedCommand = new Command(async () =>
            {
                await ExcecuteFuncAsync(async () =>
                {
                    await _navigationService.PopModalAsync();
                });
            });

            LoginUserByMobileCommand = new Command(async () =>
            {
                await LoginUserByMobileAsync();
            });
        }
        
        public string MessageValidationCode { get; set; }
        public string MobileNumber 
        {
            get => _mobileNumber;
            set => SetProperty(ref _mobileNumber, value);
        }

        public bool ResendCodeProcessing
        {
            get => _resendCodeProcessing;
            set => SetProperty(ref _resendCodeProcessing, value);
        }

        public bool ShowSendButtom
        {
            get => _showSendButtom;
            set => SetProperty(ref _showSendButtom, value);
        }

        public bool ShowStartButtom
        {
            get => _showStartButtom;
            set => SetProperty(ref _showStartButtom, value);
        }

        /// <summary>
        /// Exposes the configured number length as text for the view; SendVerificationCodeAsync
        /// checks input against the same setting.
        /// </summary>
        public string MobileLengthAllow => AppSettingsHelper.MobileNumberLength.ToString();

        /// <summary>
        /// Resets the buttons on every appearance, so coming back to this view shows the send
        /// button again even after a code was sent.
        /// </summary>
        public override async Task OnViewAppearingAsync()
        {
            // Matched by UnsubscribeEvents; a handler added twice without being removed in between
            // would also run twice on one login error.
            _securityService.OnLoginException += SecurityService_OnLoginException;
            await base.OnViewAppearingAsync();
            ShowSendButtom = true;

            ShowStartButtom = false;
        }

        public override Task OnViewDisappearingAsync()
        {
            UnsubscribeEvents();
            return base.OnViewDisappearingAsync();
        }

        /// <summary>
        /// Reacts only to the INACTIVE_USER error; other login errors show nothing here. If any
        /// link in Response.Data.Payload.Error is null, the exception is caught, a generic alert is
        /// shown and the error is reported. The alert tasks start without being awaited, so the
        /// handler returns at once.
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
            }
            catch (Exception ex)
            {
                _deviceCommunicatorService.PopupAlertAsync("Autenticación", AppResources.Application_Error_Message);
                Crashes.TrackError(ex, new System.Collections.Generic.Dictionary<string, string> { { "SignUpByMobileViewModel", "SecurityService_OnLoginException" } });
            }
        }

        private async Task SendVerificationCodeAsync()
        {
            try
            {
                // Subscribes to incoming OTP messages on every tap, before the number is checked.
                OTPHelper.Subscribe<string>(this, HandleReceivedOTP, _sMSServiceRetriever);
                if (!MobileNumber.IsNullOrWhiteSpace())
                {

                    // Compares character count, not digits only. For example, with a configured
                    // length of 10, a 9-character entry shows the alert and returns without
                    // calling the service.
                    if (MobileNumber.Length != AppSettingsHelper.MobileNumberLength)
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", $"Ups... Tu número de celular deberia tener [{AppSettingsHelper.MobileNumberLength}] digitos.");
                        return;
                    }

                    // The device token from the SMS retriever goes with the number in the send
                    // request.
                    var tokenDevice = OTPHelper.GetTokenDevice(_sMSServiceRetriever);
                    
                    var verificationCode = await _securityCodeService.SendVerificationCodePhoneAsync(new SecurityCodeRequestDTO { MobileNumber = MobileNumber, TokenDevice = tokenDevice });

                    // A response with errors, a null payload or an unsuccessful payload all lead
                    // to the same alert, and the send button stays visible so the user can try
                    // again.
                    if (verificationCode.Data.HasErrors || verificationCode.Data.Payload == null || !verificationCode.Data.Payload.Successful)
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Ocurrió un error al registrar tu información, inténtalo nuevamente.");  
                        return;
                    }

                    ShowSendButtom = false;

                    ShowStartButtom = true;

                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Hemos enviado el código a tu número de Celular." + Environment.NewLine +
                        "Si no te llegó, puedes solicitarlo de nuevo!.");

                    return;
                }

                // Reached only when the number is null or whitespace.
                await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Por favor ingresa tu número de Celular.");
            }
            catch (Exception ex)
            {
                // The exception is reported here, and DisplayErroMessageAsync then reports its
                // full message again as a new exception.
                Crashes.TrackError(ex, new System.Collections.Generic.Dictionary<string, string> { { "SignUpByMobileViewModel", "SendVerificationCodeAsync" } });
                await DisplayErroMessageAsync(ex.GetFullExceptionMessage(), string.Empty);
            }
        }

        /// <summary>
        /// The payload is only reported and is never shown to the user. The alert shows message, or
        /// a fixed fallback text when message is null or empty; both callers pass string.Empty, so
        /// the fallback is what appears.
        /// </summary>
        private async Task DisplayErroMessageAsync(string payload, string message)
        {
            Crashes.TrackError(new Exception(payload), new System.Collections.Generic.Dictionary<string, string> { { "SignUpByMobileViewModel", "SendVerificationCodeAsync" } });

            var showMessage = message.IsNullOrEmpty() ? "Algo pasó al registrar tu información, por favor inténtalo nuevamente." : message;

            await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", showMessage);
        }

        /// <summary>
        /// Shows a loading overlay first. Each branch hides it before awaiting its alert, and the
        /// catch hides it too. The HideHud after the if/else runs again on the paths that don't
        /// return early.
        /// </summary>
        private async Task LoginUserByMobileAsync()
        {
            UserDialogs.Instance.ShowLoading("Un momento, estamos validando tu información.", MaskType.None);

            try
            {
                if (ValidationCode.IsNullOrWhiteSpace())
                {
                    UserDialogs.Instance.HideHud();

                    await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Ups... Olvidaste ingresar el código.");
                }
                else
                {
                    // The returned value is not read; success is judged afterwards by
                    // IsAuthenticatedAsync.
                    await _securityService.AuthenticateAsync(new MobileLoginRequest { Username = MobileNumber, Password = ValidationCode});

                    var isAuthenticated = await _securityService.IsAuthenticatedAsync();

                    if (isAuthenticated)
                    {
                        // Customer data is looked up by the branch office id. If the lookup fails,
                        // the user is logged off again, so an authenticated session is not left
                        // without customer data.
                        var branchOffice = await CustomerHelper.GetBranchOfficeAsync();

                        var customerResponse = await _customerCacheService.GetAsync(branchOffice.Id);

                        if (!customerResponse.Success)
                        {
                            UserDialogs.Instance.HideHud();

                            await _securityService.LogOffAsync();

                            await _deviceCommunicatorService.PopupAlertAsync("Autenticación", "No fue posible validar el usuario, por favor inténtalo nuevamente.", "Aceptar");

                            return;
                        }

                        // The account is fetched only to get the username for the login tracking
                        // below.
                        var account = await _securityService.GetAccountAsync();

                        _customerCacheService.Save(customerResponse.CustomerActiveInformation);

                        _applicationMonitoringService.TrackUserLogIn(account.User.Username);

                        UserDialogs.Instance.HideHud();

                        await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "El código de verificación es correcto. Bienvenido a la Tienda!.");

                        // Detaches the login handler before the root page changes.
                        UnsubscribeEvents();

                        // The cart cache is loaded before MainView becomes the root.
                        await LoadCacheCartAsync();

                        _navigationService.SetRootPage(ViewNames.MainView);
                    }
                    else
                    {
                        UserDialogs.Instance.HideHud();

                        await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", "Ups... El código de verificación es incorrecto. Por favor inténtelo de nuevo.");
                    }
                }
                UserDialogs.Instance.HideHud();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new System.Collections.Generic.Dictionary<string, string> { { "SignUpByMobileViewModel", "LoginUserByMobileAsync" } });
                UserDialogs.Instance.HideHud();
                await DisplayErroMessageAsync(ex.GetFullExceptionMessage(), string.Empty);
            }
        }

        private async Task LoadCacheCartAsync()
        {
            await _shoppingCartCacheService.LoadShoppingCartCacheAsync();
        }

        private void UnsubscribeEvents()
        {
            _securityService.OnLoginException -= SecurityService_OnLoginException;
        }
    }
}
