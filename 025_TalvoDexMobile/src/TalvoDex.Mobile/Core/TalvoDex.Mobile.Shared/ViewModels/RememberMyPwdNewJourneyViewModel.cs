/*
 * Second step of password recovery, reached modally from RememberMyPasswordViewModel.
 * NavigateParameters receives a ParameterNavigator and copies its mobile number and email for
 * display. The mail and SMS commands both go through SendPasswordUser, which asks the customer
 * sign-up service to send the password by the chosen method. On success it confirms with an alert,
 * detaches the login-exception handler and sets the login view as root. The handler on
 * ISecurityService.OnLoginException is attached each time the view appears and detached when it
 * disappears or after a successful send.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Mobile.Core;
using Evmeria.Mobile.Core.Helpers;
using Evmeria.Mobile.Core.Interfaces;
using Microsoft.AppCenter.Crashes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Shared.Resources;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Variables = TalvoDex.Mobile.Services.Constants.Variables;
using Evmeria.Core.Api;
using Evmeria.Core.Mvvm;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class RememberMyPwdNewJourneyViewModel : MobileViewModelBase
    {
        private readonly IVerificationCodeService _verificationCodeService;

        private readonly ICustomerService _customerService;

        private readonly ISecurityService _securityService;

        private readonly ICustomerCacheService _customerCacheService;

        private readonly IApplicationMonitoringService _applicationMonitoringService;

        private readonly ISecurityCodeService _securityCodeService;

        private readonly ICustomerSignUpService _customerSignUpService;

        private string _validationCode;

        public string ValidationCode
        {
            get { return _validationCode; }
            set { SetProperty(ref _validationCode, value); }
        }


        public string MessageValidationCode { get; set; }

        /// <summary>
        /// Set only in NavigateParameters. SendPasswordUser reads User from it, so parameters must
        /// arrive before either send command runs.
        /// </summary>
        private ParameterNavigator _parameterNavigator;
        public ICommand SendVerificationCodeByMailCommand { get; }

        public ICommand SendVerificationCodeByMobileCommand { get; }

        /// <summary>
        /// Starts empty so bindings show a blank value until NavigateParameters fills it.
        /// </summary>
        private string _mobileNumber = string.Empty;
        public string MobileNumber
        {
            get { return _mobileNumber; }
            set { SetProperty(ref _mobileNumber, value); }
        }

        private string _email = string.Empty;
        public string Email
        {
            get { return _email; }
            set { SetProperty(ref _email, value); }
        }

        public ICommand CloseSignupCompletedCommand { get; }

        public ICommand ActivateAccountCommand { get; }

        public RememberMyPwdNewJourneyViewModel(IVerificationCodeService verificationCodeService,  ICustomerService customerService, ISecurityService securityService, ICustomerCacheService customerCacheService, IApplicationMonitoringService applicationMonitoringService, ISecurityCodeService securityCodeService, ICustomerSignUpService customerSignUpService)
        {
            _verificationCodeService = verificationCodeService;
            _customerService = customerService;
            _securityService = securityService;
            _applicationMonitoringService = applicationMonitoringService;
            _customerCacheService = customerCacheService;
            _securityCodeService = securityCodeService;
            _customerSignUpService = customerSignUpService;

            SendVerificationCodeByMailCommand = new Command(async () => await SendVerificationCodeByMailAsync());
            SendVerificationCodeByMobileCommand = new Command(async () => await SendVerificationCodeByMobileAsync());

            // Pops the modal that RememberMyPasswordViewModel pushed, going back to the username
            // step.
            CloseSignupCompletedCommand = new Command(async () => await ExcecuteFuncAsync(async () => await _navigationService.PopModalAsync()));
        }

        #region Methods

        /// <summary>
        /// Subscribes on every appearance. The matching removal in OnViewDisappearingAsync keeps a
        /// repeated appear/disappear from attaching the handler more than once.
        /// </summary>
        public async override Task OnViewAppearingAsync()
        {
            _securityService.OnLoginException += securityService_OnLoginException;

            await base.OnViewAppearingAsync();
        }

        public override Task OnViewDisappearingAsync()
        {
            UnsubscribeEvents();
            return base.OnViewDisappearingAsync();
        }

        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            // Reads the navigator under the same key the previous view used when it navigated
            // here.
            _parameterNavigator = navigationParameters.GetValue<ParameterNavigator>(Variables.ParameterNavigator);
            MobileNumber = _parameterNavigator.Mobile;
            Email = _parameterNavigator.Email;
        }

        /// <summary>
        /// Handlers the login exception.
        /// </summary>
        /// <param name="loginExceptionEventArgs">The login exception event arguments.</param>
        private void securityService_OnLoginException(LoginExceptionEventArgs loginExceptionEventArgs)
        {
            try
            {
                // An INACTIVE_USER error gets its own alert; any other error gets a generic
                // authentication alert. Because the handler returns void, the alerts are started
                // without being awaited.
                if (loginExceptionEventArgs.Response.Data.Payload.Error.Equals("INACTIVE_USER"))
                {
                    _deviceCommunicatorService.PopupAlertAsync("Autenticación", "Tu cuenta esta inactiva, ponte en contácto con servicio al cliente.");
                    return;
                }

                _deviceCommunicatorService.PopupAlertAsync("Autenticación", "No es posible autenticar el usuario, por favor verifica el usuario y la contraseña.");
            }
            catch (Exception ex)
            {
                // Reached when reading the response throws, for example on a missing Payload. The
                // user sees the application's generic error text and the exception is reported.
                _deviceCommunicatorService.PopupAlertAsync("Autenticación", TalvoDex.Mobile.Resources.AppResources.Application_Error_Message);
                Crashes.TrackError(ex, new Dictionary<string, string> { { "RememberMyPwdNewJourneyViewModel", "SecurityService_OnLoginException" } });
            }
        }

        /// <summary>
        /// Sends by SMS. Exceptions that escape ExcecuteFuncAsync are reported and shown with the
        /// default message.
        /// </summary>
        private async Task SendVerificationCodeByMobileAsync()
        {
            try
            {
                await ExcecuteFuncAsync(async () =>
                {
                    await SendPasswordUser(SendMethod.SMS);
                });
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> { { "RememberMyPwdNewJourneyViewModel", "SendVerificationCodeByMobileAsync" } });
                await DisplayErroMessageAsync(ex.GetFullExceptionMessage(), string.Empty);
            }
        }

        #region NosigninP2

        /// <summary>
        /// The confirmation text is chosen before the call: EMAIL gets the mail text and every
        /// other method gets the SMS text. Account tracking records Email as the value even when
        /// SMS is chosen. The request carries only the username from the navigator and the method.
        /// Both callers discard the returned bool.
        /// </summary>
        private async Task<bool> SendPasswordUser(SendMethod method)
        {
            string messageSendBy = method.Equals(SendMethod.EMAIL) ? "Acabamos de enviar la contraseña a tu Correo para que puedas ingresar a la App."
                : "Acabamos de enviar la contraseña como mensaje de texto a tu Celular para que puedas ingresar a la App.";

            _applicationMonitoringService.TrackAccountManagement("recover_password"
                , "customer_username", Email);

            RememberPasswordRequestDTO request = new RememberPasswordRequestDTO
            {
                UserName = _parameterNavigator.User,
                Method = method
            };

            Response <RememberPasswordResponseDTO> response = await _customerSignUpService.SendPasswordAsync(request);
            // HasErrors gets a fixed alert. A payload that is not Successful shows the server's
            // own Message instead.
            if (response.Data.HasErrors)
            {
                await _deviceCommunicatorService.PopupAlertAsync(Title,"Ocurrió un error al enviar la contraseña.");
                return false;
            }

            if (!response.Data.Payload.Successful)
            {
                await _deviceCommunicatorService.PopupAlertAsync(Title, response.Data.Payload.Message);
                return false;
            }

            await _deviceCommunicatorService.PopupAlertAsync(Title, messageSendBy);

            // Detaches the handler before leaving. OnViewDisappearingAsync may remove it again,
            // and removing a delegate that is no longer attached leaves a C# event unchanged.
            UnsubscribeEvents();
            // Setting the root replaces the navigation stack, so the user lands on login rather
            // than back on the recovery steps.
            _navigationService.SetRootPage(ViewNames.LoginView); 
            return true;
        }

        #endregion

        /// <summary>
        /// Sends by email, with the same error handling as the SMS path.
        /// </summary>
        private async Task SendVerificationCodeByMailAsync()
        {
            try
            {
                await ExcecuteFuncAsync(async () =>
                {
                    await SendPasswordUser(SendMethod.EMAIL);
                });
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string> { { "RememberMyPwdNewJourneyViewModel", "SendVerificationCodeByMailAsync" } });
                await DisplayErroMessageAsync(ex.GetFullExceptionMessage(), string.Empty);
            }
        }

        /// <summary>
        /// Same pattern as in RememberMyPasswordViewModel: payload goes only to tracking, and an
        /// empty message falls back to the default text under the "Mi Registro" title.
        /// </summary>
        private async Task DisplayErroMessageAsync(string payload, string message)
        {
            Crashes.TrackError(new Exception(payload), new Dictionary<string, string> { { "RememberMyPwdNewJourneyViewModel", "SendVerificationCodeByMailAsync" } });
            string defaultMessage = message.IsNullOrEmpty() ? "Algo pasó al registrar tu información, por favor inténtalo nuevamente." : message;
            await _deviceCommunicatorService.PopupAlertAsync("Mi Registro", defaultMessage);
        }

        /// <summary>
        /// Shared by the disappearing hook and the successful send, so the handler is detached on
        /// either path.
        /// </summary>
        private void UnsubscribeEvents()
        {

            _securityService.OnLoginException -= securityService_OnLoginException;
        }

        #endregion
    }
}
