/*
 * Handles the code-entry step of a password change. It takes the code request from navigation,
 * lets the user type or auto-fill the one-time code, and checks it with IVerificationCodeService;
 * a valid code opens the change-password view as a modal with PasswordChangeRequired set to true.
 * _sendCodeRequest is the shared state: NavigateParameters sets it, validation reads and mutates
 * its Parameters, and a successful resend replaces it. Analytics record the verification intent on
 * arrival and every failed validation.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using System.Windows.Input;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class VerifyAccountChangePasswordCompletedViewModel : ChangePasswordProcessViewModelBase
    {
        #region [ campos ]
        /// <summary>
        /// Holds the request from navigation or from the latest successful resend. Validation
        /// writes the method and the typed code into its Parameters.
        /// </summary>
        CustomerSendCodeRequestDTO _sendCodeRequest;
        private readonly IVerificationCodeService _verificationCodeService;

        private bool _resendCodeProcessing;
        #endregion

        #region [ propiedades ]
        public bool ResendCodeProcessing
        {
            get => _resendCodeProcessing;
            set => SetProperty(ref _resendCodeProcessing, value);
        }
        #endregion

        #region [ comandos ]
        public ICommand ReSendVerificationCodeCommand { get; }

        public ICommand VerifyAccountCommand { get; }
        #endregion

        #region [ constructor ]
        public VerifyAccountChangePasswordCompletedViewModel(IVerificationCodeService verificationCodeService,
                                                             ISecurityService securityService,
                                                             IApplicationMonitoringService applicationMonitoringService,
                                                             ISendVerificationCodeService sendVerificationCodeService,
                                                             ICustomerAddressService customerAddressService,
                                                             ICustomerCacheService customerCacheService,
                                                             ICustomerService customerService,
                                                             ISMSServiceRetriever sMSServiceRetriever) : base(applicationMonitoringService, securityService, sendVerificationCodeService, customerAddressService, customerCacheService, customerService, sMSServiceRetriever)
        {
            // Registers HandleReceivedOTP with OTPHelper for incoming one-time codes, using the
            // SMS retriever held by the base class.
            OTPHelper.Subscribe<string>(this, HandleReceivedOTP, _sMSServiceRetriever);

            ReSendVerificationCodeCommand = new Command(async () => await ReSendValidationCodeAsync());
            VerifyAccountCommand = new Command(async () => await ValidationCodeAsync());
            _verificationCodeService = verificationCodeService;
        }
        #endregion

        #region [ Navegacion]

        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            _sendCodeRequest = navigationParameters.GetValue<CustomerSendCodeRequestDTO>(Variables.SendCode);
            // Records the verification intent with the email and phone of the request, so
            // navigation must supply a request with Parameters.
            _applicationMonitoringService.TrackIntentVerificationAccount(_sendCodeRequest.Parameters.Email, _sendCodeRequest.Parameters.Phone);
        }
        #endregion

        private async Task ValidationCodeAsync()
        {
            // A missing or blank code only shows an alert; no server call is made.
            if (ValidationCode.IsNullOrWhiteSpace())
            {
                await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", "Olvidaste ingresar tu código de validación, por favor inténtalo nuevamente.", "Aceptar");
                return;
            }

            await ExcecuteFuncAsync(async () =>
            {
                // The Parameters object is modified in place, with the method forced to SMS and
                // email and the typed code stored in CodeValid before ValidateCode is called.
                var sendCode = _sendCodeRequest.Parameters;
                sendCode.Method = SendMethod.SMSandEmail;
                sendCode.CodeValid = ValidationCode;
                var response = await _verificationCodeService.ValidateCode(sendCode);
                // There are three outcomes. Valid opens the change-password view, and any other
                // status counts as a wrong code that is tracked and clears the input. Errors or a
                // null payload show a generic error and are tracked but keep the typed code.
                if (!response.Data.HasErrors && response.Data.Payload != null)
                {
                    if (response.Data.Payload.Status == VerificationStatus.Valid)
                    {
                        await NavigateToChangePasswordViewAsync();
                    }
                    else
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", "El código que ingresaste es incorrecto, por favor inténtalo nuevamente.");
                        _applicationMonitoringService.TrackFailedVerificationAccount(_sendCodeRequest.Parameters.Email, _sendCodeRequest.Parameters.Phone);
                        ValidationCode = string.Empty;
                    }
                }
                else
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", "Ocurrió un error al validar tu código de verificación, por favor inténtalo nuevamente.");
                    _applicationMonitoringService.TrackFailedVerificationAccount(_sendCodeRequest.Parameters.Email, _sendCodeRequest.Parameters.Phone);
                }
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        private async Task NavigateToChangePasswordViewAsync()
        {
            await _navigationService.NavigateToModalAsync(ViewNames.ChangePasswordView, new NavigationParameters { { Variables.PasswordChangeRequired, true } });
        }

        /// <summary>
        /// Re-registers the OTP listener, clears the entered code and asks the base
        /// SendVerificationCodeAsync for a new code. A non-null result replaces _sendCodeRequest,
        /// so later validation uses the new request; a null result keeps the old one and shows an
        /// error. This path does not go through ExcecuteFuncAsync, so it passes exceptions to
        /// HandleConnectionException itself.
        /// </summary>
        private async Task ReSendValidationCodeAsync()
        {
            try
            {
                OTPHelper.Subscribe<string>(this, HandleReceivedOTP, _sMSServiceRetriever);
                ValidationCode = string.Empty;
                var response = await SendVerificationCodeAsync(_sendCodeRequest);
                if (response is not null)
                {
                    _sendCodeRequest = response;
                    await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", "Hemos enviado un nuevo código para activar tu cuenta.");
                }
                else
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", "Ocurrió un error al envíar tu código de verificación, por favor inténtalo nuevamente.");
                }
               
            }
            catch (Exception ex)
            {
                ExceptionHandlerHelper.HandleConnectionException(ex);
            }
            
        }
        
    }
}
