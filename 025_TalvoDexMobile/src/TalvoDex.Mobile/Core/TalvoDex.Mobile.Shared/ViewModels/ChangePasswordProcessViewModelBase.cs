/*
 * Shared base for the password-change flow. It checks the email or mobile number chosen for
 * verification, builds a send-code request, sends it through the customer service and opens the
 * verification modal with the returned request. It also wraps the password update call with alerts
 * specific to each error. The bindable Email, MobileNumber, ContactInformation and the two
 * VerificationBy flags are the state both paths read: SendVerificationCodeAsync validates them,
 * GetCustomerSendCodeRequest turns them into a request, and the protected overload makes the call.
 * Failures go to App Center Crashes and are shown as alert popups; they are not thrown to the
 * caller.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core.Enums;
using Controls.UserDialogs.Maui;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using TalvoDex.Mobile.Shared.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace TalvoDex.Mobile.Shared.ViewModels;

/// <summary>
/// ChangePasswordViewModel builds its password form on this class; UpdatePasswordAsync and
/// GetCustomerSendCodeRequest are virtual, so a subclass can change how the update call is made or
/// how the request is built.
/// </summary>
internal class ChangePasswordProcessViewModelBase : SecureViewModelBase
{
    protected readonly ISendVerificationCodeService _sendVerificationCodeService;
    protected readonly ICustomerAddressService _customerAddressService;
    protected readonly ICustomerService _customerService;
    protected readonly ISMSServiceRetriever _sMSServiceRetriever;

    public ICommand LoginWithOtherAccountCommand { get; }
    public ICommand SendVerificationCodeCommand { get; }
    public ICommand CloseCommand { get; }

    private string _email;
    private string _mobileNumber;
    /// <summary>
    /// Starts as an empty DTO rather than null, so the first test in SendVerificationCodeAsync
    /// moves on to the Value and CustomerAddressId checks, and GetCustomerSendCodeRequest can read
    /// CustomerAddressId directly.
    /// </summary>
    private CustomerContactInformationDTO _contactInformation = new();
    /// <summary>
    /// Channel flags. When both are true, GetCustomerSendCodeRequest gives mail priority; when
    /// neither is, it uses the send method stored on ContactInformation.
    /// </summary>
    private bool _verificationByMail;
    private bool _verificationByMobile;

    protected ChangePasswordProcessViewModelBase(
        IApplicationMonitoringService applicationMonitoringService,
        ISecurityService securityService,
        ISendVerificationCodeService sendVerificationCodeService,
        ICustomerAddressService customerAddressService,
        ICustomerCacheService customerCacheService,
        ICustomerService customerService,
        ISMSServiceRetriever sMSServiceRetriever) : base(securityService, applicationMonitoringService, customerCacheService)

    {
        _sendVerificationCodeService = sendVerificationCodeService;
        _customerAddressService = customerAddressService;
        _customerService = customerService;
        _sMSServiceRetriever = sMSServiceRetriever;

        LoginWithOtherAccountCommand = new Command(async () => await LoginWithOtherAccountAsync());
        SendVerificationCodeCommand = new Command(async () => await SendVerificationCodeAsync());
        // Close only pops the current modal page; the entered email, number and flags are left as
        // they are.
        CloseCommand = new Command(async () => await _navigationService.PopModalAsync());


    }

    /// <summary>
    /// Sends the three values as one UpdatePasswordRequest and returns the payload only on success;
    /// a server error or an exception gives null, so callers go ahead only on a non-null result.
    /// Server errors are shown to the user here, but an exception is only reported to Crashes, with
    /// no alert.
    /// </summary>
    protected virtual async Task<UpdatePasswordResponse> UpdatePasswordAsync(string currentPassword, string newPassword, string confirmPassword)
    {
        try
        {
            var response = await _securityService
            .UpdatePasswordAsync(new UpdatePasswordRequest
            {
                CurrentPassword = currentPassword,
                NewPassword = newPassword,
                ConfirmPassword = confirmPassword
            });

            if (response.Data.Payload.HasErrors)
            {
                // Two error codes get their own text: a wrong current password shows a fixed
                // message, and CUSTOM_PASSWORD_VALIDATION shows the server's own Message. Any
                // other code falls back to a generic retry message.
                if (response.Data.Payload.Error.Equals("INVALID_PASSWORD_CURRENT_NOT_MATCH_DATA"))
                    await _deviceCommunicatorService.PopupAlertAsync(
                           "Cambio de contraseña",
                           "La contraseña actual es incorrecta, por favor inténtalo nuevamente.");
                else if (response.Data.Payload.Error.Equals("CUSTOM_PASSWORD_VALIDATION"))
                    await _deviceCommunicatorService.PopupAlertAsync("Cambio de contraseña", response.Data.Payload.Message);
                else
                    await _deviceCommunicatorService.PopupAlertAsync(
                        "Cambio de contraseña",
                        "Ocurrió un error actualizando la contraseña, por favor inténtalo nuevamente.");

                return null;
            }

            // Recorded only after the error check, so this event counts completed changes, not
            // attempts.
            _applicationMonitoringService.TrackAccountManagement("password_success", "action", "Changed");
            return response.Data.Payload;
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex, new Dictionary<string,string>
            {
                { nameof(ChangePasswordProcessViewModelBase), nameof(UpdatePasswordAsync) }
            });
            return null;
        }
    }

    /// <summary>
    /// Asks for confirmation first; LogOffAsync(true) runs only on Aceptar. Its error handler is a
    /// plain synchronous callback, so it starts the alert without awaiting it.
    /// </summary>
    protected async Task LoginWithOtherAccountAsync()
    {

        await _deviceCommunicatorService.PopupAlertAsync(
           "Verificación de cuenta",
           "¿Seguro quieres iniciar sesion con otra cuenta?",
           "Aceptar",
           "Cancelar",
            AlertType.Confirmation,
            async () =>
            {
                await ExcecuteFuncAsync(
                    async () => await LogOffAsync(true),
                    ex =>
                    {
                        _ = _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", "Ocurrió un error cerrando la sesión, verifica que el dispositivo este conectado a internet.");
                    }
                );
            });
    }

    private async Task SendVerificationCodeAsync()
    {
        // When no stored contact with a value and a real address id is selected, the user must
        // have typed an email or a mobile number. With a valid stored contact, both may be empty.
        if (ContactInformation == null || ContactInformation.Value == null || ContactInformation.CustomerAddressId.Equals(Guid.Empty))
        {
            if (Email.IsNullOrEmpty() && MobileNumber.IsNullOrEmpty())
            {
                await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", "Debes indicar un correo o un número de celular para poder continuar.");

                return;
            }
        }

        // Format checks apply only to a selected channel, and both run when both flags are set.
        if (VerificationByMail && !Email.IsAnEmail())
        {
            await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", "El correo ingresado es incorrecto.");

            return;
        }

        // The mobile number must be exactly ten characters: "3001234567" passes and a
        // nine-character number is rejected. A null number is caught before Length is read.
        if (VerificationByMobile && (MobileNumber == null || !MobileNumber.Length.Equals(10)))
        {
            await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", "El número de celular ingresado es incorrecto.");

            return;
        }

        // The loading overlay is shown before the try block, so each branch below (result, null
        // result and exception) hides it again before it navigates or alerts.
        UserDialogs.Instance.ShowLoading("Un momento, estamos envíando tu información...", MaskType.Gradient);
        
        try
        {
            await ExcecuteFuncAsync(
                async () =>
                {
                    CustomerSendCodeRequestDTO request = GetCustomerSendCodeRequest();
                    // A non-null result is the same request object with Parameters replaced by the
                    // server's data; it is passed as the SendCode navigation parameter to the
                    // completed-verification modal.
                    CustomerSendCodeRequestDTO response = await SendVerificationCodeAsync(request);
                    if (response != null)
                    {
                        UserDialogs.Instance.HideHud();
                        await _navigationService.NavigateToModalAsync(ViewNames.VerifyAccountChangePasswordCompletedView, new NavigationParameters { { Variables.SendCode, response } });
                    }
                    else
                    {
                        UserDialogs.Instance.HideHud();
                        await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", "Ocurrió un error al envíar tu código de verificación, por favor inténtalo nuevamente.");
                        return;
                    }
                }
                );
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex, new Dictionary<string, string>
            {
                { nameof(VerifyAccountChangePasswordViewModel), nameof(SendVerificationCodeAsync) }
            });
            UserDialogs.Instance.HideHud();
            await DisplayErroMessageAsync(ex.GetFullExceptionMessage(), string.Empty);
        }
    }

    /// <summary>
    /// Returns null for a null request, a response with errors or an unsuccessful payload. On
    /// success it overwrites the request's Parameters with the returned Entity and returns that
    /// same instance, so the caller's object is changed too. Exceptions are tracked and shown
    /// through DisplayErroMessageAsync before null is returned.
    /// </summary>
    protected async Task<CustomerSendCodeRequestDTO> SendVerificationCodeAsync(CustomerSendCodeRequestDTO sendCodeRequest)
    {
        try
        {
            if (sendCodeRequest != null)
            {
                var response = await _customerService.SendCodeForLoginAsync(sendCodeRequest);

                if (!response.Data.HasErrors && response.Data.Payload.Successful)
                {
                    var sendingData = response.Data.Payload.Entity;

                    sendCodeRequest.Parameters = sendingData;

                    return sendCodeRequest;
                }
            }

            return null;
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex, new Dictionary<string, string>
            {
                { nameof(VerifyAccountChangePasswordViewModel), nameof(SendVerificationCodeAsync) }
            });
            await DisplayErroMessageAsync(ex.GetFullExceptionMessage(), string.Empty);
            return null;
        }



    }

    /// <summary>
    /// Mail wins over mobile when both flags are set. With neither flag, only the send method comes
    /// from the stored ContactInformation, and no email or phone is filled in. The device token
    /// from OTPHelper and ContactInformation's CustomerAddressId are set in every case.
    /// </summary>
    protected virtual CustomerSendCodeRequestDTO GetCustomerSendCodeRequest()
    {
        string tokenDevice = OTPHelper.GetTokenDevice(_sMSServiceRetriever);

        var parameters = new SendCodeDTO();

        var request = new CustomerSendCodeRequestDTO();

        if (VerificationByMail)
        {
            parameters.Email = Email;
            parameters.Method = SendMethod.Email;
        }
        else if (VerificationByMobile)
        {
            parameters.Phone = MobileNumber;
            parameters.Method = SendMethod.SMS;
        }
        else
        {
            parameters.Method = ContactInformation.SendMethod;

        }

        parameters.TokenDevice = tokenDevice;

        request.Parameters = parameters;
        request.NotificationType = NotificationGenericType.GenericNotification;
        request.CustomerAddressId = ContactInformation.CustomerAddressId;

        return request;
    }



    /// <summary>
    /// Reports the payload text to Crashes as a new exception, then shows message, or a generic
    /// retry text when message is null or empty. The callers in this class pass string.Empty, so
    /// the user sees the generic text and the detail goes only to Crashes.
    /// </summary>
    protected virtual async Task DisplayErroMessageAsync(string payload, string message)
    {
        Crashes.TrackError(new Exception(payload), new Dictionary<string, string>
        {
            { nameof(VerifyAccountChangePasswordViewModel), nameof(DisplayErroMessageAsync) }
        });

        string showMessage = message.IsNullOrEmpty() ? "Algo pasó al registrar tu información, por favor inténtalo nuevamente." : message;
     
        await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", showMessage);
    }

    public ObservableList<CustomerContactInformationDTO> ContactInformationList { get; set; }
        = new ObservableList<CustomerContactInformationDTO>();

    public string Email
    {
        get
        {
            return _email;
        }
        set
        {
            SetProperty(ref _email, value);
        }
    }
    public string MobileNumber
    {
        get
        {
            return _mobileNumber;
        }
        set
        {
            SetProperty(ref _mobileNumber, value);
        }
    }
       
    
    public CustomerContactInformationDTO ContactInformation
    {
        get
        {
            return _contactInformation;
        }
        set
        {
            SetProperty(ref _contactInformation, value);
        }
    }

    public bool VerificationByMail
    {
        get => _verificationByMail;
        set => SetProperty(ref _verificationByMail, value);
    }

    public bool VerificationByMobile
    {
        get => _verificationByMobile;
        set => SetProperty(ref _verificationByMobile, value);
    }
}
