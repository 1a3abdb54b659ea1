/*
 * Drives account verification by one-time code. It loads the signed-in account, shows its phone
 * and email masked, asks the verification service to send a code by SMS, mail or both, and opens
 * the modal named by VerificationCompletedViewName with the server's SendCodeDTO. A view model
 * that receives such a DTO in NavigateParameters keeps it in _sendCode and uses it to resend a
 * code or to validate the ValidationCode the user typed, replacing _sendCode with each successful
 * reply. NavigateParameters must therefore run before ReSendCodeAsync or VerifyAsync, which read
 * _sendCode's fields. Codes read from SMS are routed to HandleReceivedOTP through OTPHelper, and
 * failures are tracked with App Center Crashes and shown as alerts.
 */
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Helpers;
using System.Windows.Input;
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using Evmeria.Mobile.Core.Enums;
using Evmeria.Mobile.Core.Interfaces;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using Controls.UserDialogs.Maui;

namespace TalvoDex.Mobile.Shared.ViewModels;

internal partial class VerifyAccountViewModelBase : SecureViewModelBase
{
    protected readonly IVerificationCodeService _verificationCodeService;
    protected readonly ICustomerService _customerService;
    protected readonly ISecurityCodeService _securityCodeService;
    protected readonly ICustomerSignUpService _customerSignUpService;
    protected readonly ILoginService _loginService;
    /// <summary>
    /// Used twice: to subscribe for codes read from incoming SMS, and to compute the device token
    /// hash sent with each code request.
    /// </summary>
    protected readonly ISMSServiceRetriever _sMSServiceRetriever;
    private string _mobileNumber = string.Empty;
    private string _email = string.Empty;
    private bool _showCustomerService = false;
    private string _customerServiceLabel = null!;
    private string _customerServiceText = null!;
    private string _verificationCompletedViewName = string.Empty;
    private ImageSource _headerImage = null!;
    private string _titleText = string.Empty;
    private string _messageText = string.Empty;
    private bool _enableEmailEntry;
    private bool _hiddeEmailEntry;
    private bool _enableMobileNumberEntry;
    private bool _hiddeMobileNumberEntry;
    private bool _showLottieAnimation = false;
    private ImageSource _verifyCompletedHeaderImage = null!;
    private string _verifyCompletedTitleText = string.Empty;
    private string _verifyCompletedMessageText = string.Empty;
    private bool _resendCodeProcessing;
    /// <summary>
    /// Current verification record, null until NavigateParameters sets SendCode. Resend and
    /// successful validation replies replace it directly, without going through SendCode's
    /// notification.
    /// </summary>
    private SendCodeDTO _sendCode = null!;
    private string _verifyButtonText = null!;
    private bool _verifyCompletedShowLottieAnimation = false;

    /// <summary>
    /// Kept as received, even when null or default, so SendValidationCodeAsync can forward it
    /// unchanged to the completed modal rather than the resolved PrimaryColor.
    /// </summary>
    private Color _primaryColorFromNavigation;

    public ICommand SendVerificationCodeByMailCommand { get; }
    public ICommand SendVerificationCodeByMobileCommand { get; }
    public ICommand CloseCommand { get; }
    public ICommand CustomerServiceCommand { get; }
    public ICommand VerifyCompletedCloseCommand { get; }
    public ICommand ReSendCodeCommand { get; }
    public ICommand VerifyAccountCommand { get; }

    public VerifyAccountViewModelBase(IVerificationCodeService verificationCodeService
        , ICustomerService customerService
        , ISecurityService securityService
        , ICustomerCacheService customerCacheService
        , IApplicationMonitoringService applicationMonitoringService
        , ISecurityCodeService securityCodeService
        , ICustomerSignUpService customerSignUpService
        , ILoginService loginService
        , ISMSServiceRetriever sMSServiceRetriever) : base(securityService, applicationMonitoringService, customerCacheService)

    {
        _verificationCodeService = verificationCodeService;
        _customerService = customerService;
        _securityCodeService = securityCodeService;
        _customerSignUpService = customerSignUpService;
        _loginService = loginService;
        _sMSServiceRetriever = sMSServiceRetriever;

        // Subscribing in the constructor lets a code delivered by SMS be handled as long as this
        // view model exists, before any send command has run.
        OTPHelper.Subscribe<string>(this, HandleReceivedOTP, _sMSServiceRetriever);

        // Each command runs its async method from a UI callback. The send methods catch their own
        // exceptions, and the other methods route their work through ExcecuteFuncAsync.
        SendVerificationCodeByMailCommand = new Command(async () => await SendVerificationCodeByMailAsync());
        SendVerificationCodeByMobileCommand = new Command(async () => await SendVerificationCodeByMobileAsync());
        CloseCommand = new Command(async () => await CloseAsync());

        CustomerServiceCommand = new Command(async () => await NavigateToChatViewAsync());
        VerifyCompletedCloseCommand = new Command(async () => await VerifyCompletedCloseAsync());
        ReSendCodeCommand = new Command(async () => await ReSendCodeAsync());
        VerifyAccountCommand = new Command(async () => await VerifyAsync());
    }

    /// <summary>
    /// Reads the verification record and the caller's color. A missing or default color falls back
    /// to ResourceHelper.PrimaryColor; any other color becomes PrimaryColor.
    /// </summary>
    public override void NavigateParameters(INavigationParameters navigationParameters)
    {
        SendCode = navigationParameters.GetValue<SendCodeDTO>(Variables.SendCode);

        _primaryColorFromNavigation = navigationParameters.GetValue<Color>(Variables.PrimaryColor);
        // The null test comes first so IsDefault is only called on a real Color instance.
        if (_primaryColorFromNavigation == null || _primaryColorFromNavigation.IsDefault())
        {
            PrimaryColor = ResourceHelper.PrimaryColor;
        }
        else
        {
            PrimaryColor = _primaryColorFromNavigation;
        }
    }

    /// <summary>
    /// Refreshes the masked contact details each time the view appears. With no account, the
    /// previous values stay (initially empty strings).
    /// </summary>
    public override async Task OnViewAppearingAsync()
    {
        var account = await _securityService.GetAccountAsync();

        if (account != null)
        {
            MobileNumber = MaskHelper.Mobile(account.User.PhoneNumber);
            Email = MaskHelper.Email(account.User.Email);
        }
    }

    /// <summary>
    /// Builds the send request from the current account and the device token, sends it through
    /// ComputeValidationCodeAsync, and on a non-null reply opens the completed modal with that
    /// reply and the original navigation color. If there is no account, or the reply is null,
    /// nothing further happens and no alert is shown. Example: method ByMobile gives a request with
    /// Method ByMobile, and the reply's Method is set to ByMobile again before navigation.
    /// </summary>
    protected virtual async Task SendValidationCodeAsync(SendMethod method = SendMethod.ByBoth)
    {
        try
        {
            // The token is computed before the account lookup and travels in TokenDevice.
            var hashKey = OTPHelper.GetTokenDevice(_sMSServiceRetriever);

            var account = await _securityService.GetAccountAsync();

            if (account != null)
            {
                var sendCode = new SendCodeDTO
                {
                    Email = account.User.Email,
                    Phone = account.User.PhoneNumber,
                    UserId = account.User.Id,
                    TokenDevice = hashKey,
                    Method = method
                };

                var responseSendCode = await ComputeValidationCodeAsync(sendCode, method);

                if (responseSendCode != null)
                {
                    // Writes the requested channel onto the reply, so the next view reads the
                    // channel that was asked for, whatever the server returned in Method.
                    responseSendCode.Method = method;

                    await _navigationService.NavigateToModalAsync(VerificationCompletedViewName, new NavigationParameters()
                    {
                        { Variables.SendCode, responseSendCode },
                        { Variables.PrimaryColor, _primaryColorFromNavigation }

                    });
                }
            }

        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex, new Dictionary<string, string> { { nameof(VerifyAccountViewModelBase), nameof(SendValidationCodeAsync) } });

            // Hides the loading overlay that the send commands show, so the error alert is not
            // left underneath it.
            UserDialogs.Instance.HideHud();

            await DisplayErroMessageAsync(ex.GetFullExceptionMessage(), string.Empty);
        }
    }

    /// <summary>
    /// Shows a loading overlay, then runs SendValidationCodeAsync for SMS only through
    /// ExcecuteFuncAsync, with a callback that hides the overlay. The outer catch repeats the
    /// tracking, hiding and alert for anything that still escapes.
    /// </summary>
    protected virtual async Task SendVerificationCodeByMobileAsync()
    {
        UserDialogs.Instance.ShowLoading("Un momento, estamos enviando tu información por SMS.", MaskType.Black);

        try
        {
            await ExcecuteFuncAsync(async () => await SendValidationCodeAsync(SendMethod.ByMobile), null, () => UserDialogs.Instance.HideHud());
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex, new Dictionary<string, string> { { nameof(VerifyAccountViewModelBase), nameof(SendVerificationCodeByMobileAsync) } });

            UserDialogs.Instance.HideHud();

            await DisplayErroMessageAsync(ex.GetFullExceptionMessage(), string.Empty);
        }
    }

    /// <summary>
    /// Mail counterpart of SendVerificationCodeByMobileAsync, with the same overlay, hiding and
    /// error path.
    /// </summary>
    protected virtual async Task SendVerificationCodeByMailAsync()
    {
        UserDialogs.Instance.ShowLoading("Un momento, estamos enviando tu información por correo.", MaskType.Black);

        try
        {
            await ExcecuteFuncAsync(async () => await SendValidationCodeAsync(SendMethod.ByMail), null, () => UserDialogs.Instance.HideHud());
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex, new Dictionary<string, string> { { nameof(VerifyAccountViewModelBase), nameof(SendVerificationCodeByMailAsync) } });

            UserDialogs.Instance.HideHud();

            await DisplayErroMessageAsync(ex.GetFullExceptionMessage(), string.Empty);
        }
    }

    /// <summary>
    /// Records payload as a new exception for crash tracking but never shows it. The user sees
    /// message, or a generic retry text when message is null or empty. Every caller in this class
    /// passes string.Empty, so they always get the generic text.
    /// </summary>
    protected async Task DisplayErroMessageAsync(string payload, string message)
    {
        Crashes.TrackError(new Exception(payload), new Dictionary<string, string> { { nameof(VerifyAccountViewModelBase), nameof(DisplayErroMessageAsync) } });

        var messageToDisplay = message.IsNullOrEmpty() ? "Algo pasó al momento de procesar la información. Inténtalo nuevamente." : message;

        await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", messageToDisplay);
    }

    /// <summary>
    /// Close and VerifyCompletedClose both pop the current modal, while the chat link opens for
    /// this view's ViewName.
    /// </summary>
    protected virtual async Task CloseAsync() => await ExcecuteFuncAsync(async () => await _navigationService.PopModalAsync());
    protected virtual async Task NavigateToChatViewAsync() => await WebNavigationHelper.NavigateToChatViewAsync(ViewName);
    protected virtual async Task VerifyCompletedCloseAsync() => await ExcecuteFuncAsync(async () => await _navigationService.PopModalAsync());

    /// <summary>
    /// Re-subscribes to SMS codes and clears the typed code, then asks for a new code on both
    /// channels using a fresh request built from _sendCode. On a non-null reply, _sendCode is
    /// replaced and an alert confirms the resend; on null, nothing is shown. ExcecuteFuncAsync
    /// receives a setter and a getter for ResendCodeProcessing as its busy flag, and
    /// ExceptionHandlerHelper.HandleConnectionException as its error handler.
    /// </summary>
    protected virtual async Task ReSendCodeAsync()
    {
        OTPHelper.Subscribe<string>(this, HandleReceivedOTP, _sMSServiceRetriever);

        ValidationCode = string.Empty;

        await ExcecuteFuncAsync(async () =>
        {
            // Only contact, user, channel and token are copied, so the previously entered code and
            // the last status are not sent again.
            var sendCode = new SendCodeDTO
            {
                Email = _sendCode.Email,
                Phone = _sendCode.Phone,
                UserId = _sendCode.UserId,
                Method = _sendCode.Method,
                TokenDevice = _sendCode.TokenDevice
            };

            var responseSendCode = await ComputeValidationCodeAsync(sendCode, SendMethod.ByBoth);

            if (responseSendCode != null)
            {
                _sendCode = responseSendCode;

                await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", "Hemos enviado un nuevo código a tu celular o correo.");
            }

        }, IsBusy => ResendCodeProcessing = IsBusy, () => ResendCodeProcessing, ExceptionHandlerHelper.HandleConnectionException);
    }

    /// <summary>
    /// Returns true only when the server accepts the request and reports Status Involved. An empty
    /// or whitespace code shows an alert and returns false without calling the service. Any other
    /// status is treated as a wrong code: alert, failure tracking and a cleared entry. A reply with
    /// errors or no payload alerts and tracks but keeps the typed code. Exceptions go to the
    /// connection handler and leave the result false.
    /// </summary>
    protected virtual async Task<bool> VerifyAsync()
    {
        bool verifySuccess = false;

        if (ValidationCode.IsNullOrWhiteSpace())
        {
            await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", "Olvidaste ingresar el código.", "Aceptar");
            return verifySuccess;
        }

        await ExcecuteFuncAsync(async () =>
        {
            // Same reference as _sendCode, so the Method and CodeValid assignments below also
            // change the stored record.
            var verificationCode = _sendCode;

            verificationCode.Method = SendMethod.ByBoth;

            verificationCode.CodeValid = ValidationCode;

            var response = await _verificationCodeService.ValidateCode(verificationCode);

            if (!response.Data.HasErrors && response.Data.Payload != null)
            {
                // The reply replaces the record before the status check, so even a rejected code
                // leaves the server's latest record in _sendCode.
                _sendCode = response.Data.Payload;

                if (_sendCode.Status == VerificationStatus.Involved)
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", "El código se ha validado satisfactoriamente.");

                    verifySuccess = true;

                    // Leaves only the lambda; VerifyAsync then returns the flag set just above.
                    return;
                }
                else
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", "El código que ingresaste es incorrecto, por favor inténtalo nuevamente.");

                    _applicationMonitoringService.TrackFailedVerificationAccount(_sendCode.Email, _sendCode.Phone);

                    ValidationCode = string.Empty;
                }
            }
            else
            {
                await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", "Ocurrió un error al validar tu código, por favor inténtalo nuevamente.");

                _applicationMonitoringService.TrackFailedVerificationAccount(_sendCode.Email, _sendCode.Phone);
            }

        }, ExceptionHandlerHelper.HandleConnectionException);

        return verifySuccess;
    }

    /// <summary>
    /// Sends the request and returns the reply payload. It returns null when the response has
    /// errors, has no payload, or the call throws (after tracking the exception). Callers read null
    /// as nothing sent and skip their follow-up step.
    /// </summary>
    protected virtual async Task<SendCodeDTO?> ComputeValidationCodeAsync(SendCodeDTO sendCode, SendMethod method = SendMethod.ByBoth)
    {
        try
        {
            var response = await _verificationCodeService.SendCode(sendCode);

            if (!response.Data.HasErrors && response.Data.Payload != null)
            {
                return response.Data.Payload;
            }

            return null;
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex, new Dictionary<string, string> { { nameof(VerifyAccountChangePasswordViewModel), nameof(ComputeValidationCodeAsync) } });

            return null;
        }
    }

    /// <summary>
    /// Runs the login two-factor step. On errors or an unsuccessful payload, it shows the payload's
    /// UserMessage (or the generic text when there is no payload), hides the overlay first if asked
    /// so the alert is visible, and returns null. On success it returns a record holding only the
    /// server's RegId and the request's email.
    /// </summary>
    protected virtual async Task<SendCodeDTO?> SendValidationCodeProcess2FAAsync(LoginWith2FARequestDTO loginWith2FARequest, bool hideUserDialogs)
    {
        var response = await _loginService.Process2FAAsync(loginWith2FARequest);

        if (response.Data.HasErrors || !response.Data.Payload.Successful)
        {
            var messageToDisplay = response.Data.Payload != null ? response.Data.Payload.UserMessage : "Algo pasó al momento de procesar la información. Inténtalo nuevamente.";

            if (hideUserDialogs)
            {
                UserDialogs.Instance.HideHud();
            }

            await _deviceCommunicatorService.PopupAlertAsync("Verificación de cuenta", messageToDisplay);

            return null;
        }
        return new SendCodeDTO
        {
            RegId = response.Data.Payload.RegId,
            Email = loginWith2FARequest.Email
        };
    }

    /// <summary>
    /// Each bindable property below stores its value through SetProperty, which raises change
    /// notification for the view.
    /// </summary>
    public string MobileNumber
    {
        get => _mobileNumber;
        set => SetProperty(ref _mobileNumber, value);
    }

    public string Email
    {
        get => _email;
        set => SetProperty(ref _email, value);
    }

    /// <summary>
    /// Setting this property notifies bindings. The direct writes to _sendCode in resend and verify
    /// do not go through it.
    /// </summary>
    public SendCodeDTO SendCode
    {
        get => _sendCode;
        set => SetProperty(ref _sendCode, value);
    }

    /// <summary>
    /// Starts empty; SendValidationCodeAsync navigates to whatever view name it holds when a code
    /// is sent.
    /// </summary>
    public string VerificationCompletedViewName
    {
        get => _verificationCompletedViewName;
        set => SetProperty(ref _verificationCompletedViewName, value);
    }

    public string TitleText
    {
        get => _titleText;
        set => SetProperty(ref _titleText, value);
    }

    public string MessageText
    {
        get => _messageText;
        set => SetProperty(ref _messageText, value);
    }

    public ImageSource HeaderImage
    {
        get => _headerImage;
        set => SetProperty(ref _headerImage, value);
    }

    public bool ShowCustomerService
    {
        get => _showCustomerService;
        set => SetProperty(ref _showCustomerService, value);
    }

    public string CustomerServiceLabel
    {
        get => _customerServiceLabel;
        set => SetProperty(ref _customerServiceLabel, value);
    }

    public string CustomerServiceText
    {
        get => _customerServiceText;
        set => SetProperty(ref _customerServiceText, value);
    }

    public ImageSource VerifyCompletedHeaderImage
    {
        get => _verifyCompletedHeaderImage;
        set => SetProperty(ref _verifyCompletedHeaderImage, value);
    }

    public string VerifyCompletedTitleText
    {
        get => _verifyCompletedTitleText;
        set => SetProperty(ref _verifyCompletedTitleText, value);
    }

    public string VerifyCompletedMessageText
    {
        get => _verifyCompletedMessageText;
        set => SetProperty(ref _verifyCompletedMessageText, value);
    }

    /// <summary>
    /// The busy flag that ExcecuteFuncAsync reads and sets during a resend.
    /// </summary>
    public bool ResendCodeProcessing
    {
        get => _resendCodeProcessing;
        set => SetProperty(ref _resendCodeProcessing, value);
    }

    public string VerifyButtonText
    {
        get => _verifyButtonText;
        set => SetProperty(ref _verifyButtonText, value);
    }

    public bool EnableEmailEntry
    {
        get => _enableEmailEntry;
        set => SetProperty(ref _enableEmailEntry, value);
    }

    public bool HiddeEmailEntry
    {
        get => _hiddeEmailEntry;
        set => SetProperty(ref _hiddeEmailEntry, value);
    }

    public bool EnableMobileNumberEntry
    {
        get => _enableMobileNumberEntry;
        set => SetProperty(ref _enableMobileNumberEntry, value);
    }

    public bool HiddeMobileNumberEntry
    {
        get => _hiddeMobileNumberEntry;
        set => SetProperty(ref _hiddeMobileNumberEntry, value);
    }

    public bool ShowLottieAnimation
    {
        get => _showLottieAnimation;
        set => SetProperty(ref _showLottieAnimation, value);
    }

    public bool VerifyCompletedShowLottieAnimation
    {
        get => _verifyCompletedShowLottieAnimation;
        set => SetProperty(ref _verifyCompletedShowLottieAnimation, value);
    }
}
