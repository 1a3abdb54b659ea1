/*
 * Drives the second step of account activation: it takes an AccountActivation passed in by
 * navigation, fills in its ActivationInformation when missing, and asks the security service to
 * send a one-time code by phone or email. Missing activation data is fetched indirectly:
 * LoadDataUserAsync attempts a login with the user name and an empty password, and the reply
 * arrives through the OnLoginException event, whose handler copies the activation data onto
 * AccountActivation. The handler is attached in OnViewAppearingAsync and detached on disappearing
 * and before each root-page change. After a successful code request the signup-completed view is
 * shown, either as the new root or as a modal.
 */
using TalvoDex.Mobile.Services.Constants;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Evmeria.Core.FrontOffice.Interfaces;
using TalvoDex.Core.DTO.Enums;
using Evmeria.Core.Mvvm;
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Shared;
using System;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using Evmeria.Core.Extensions;
using Evmeria.Core.Configuration;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Services.Extensions;

namespace TalvoDex.Mobile.Shared.ViewModels;

internal class ActivateAccountNewJourneyViewModel : SecureViewModelBase
{
    #region  =========== Field members ===========
    private readonly ISMSServiceRetriever _sMSServiceRetriever;
    /// <summary>
    /// Shared state of the flow: it comes from NavigateParameters, is filled by the login-exception
    /// handler and carries the OTP request and response on to the signup-completed view.
    /// </summary>
    private TalvoDex.Mobile.Entity.AccountActivation _accountActivation;
    #endregion

    #region  =========== Properties members ===========

    public AccountActivation AccountActivation
    {
        get => _accountActivation;
        set => SetProperty(ref _accountActivation, value);
    }
    #endregion
    #region  =========== Command members ===========

    public ICommand SendVerificationCodeByMailCommand { get; }
    public ICommand SendVerificationCodeByMobileCommand { get; }
    public ICommand CloseSignupCompletedCommand { get; }

    public ICommand ActivateAccountCommand { get; }

    #endregion

    #region  =========== Constructors ===========

    /// <summary>
    /// Initializes a new instance of the <see cref="ActivateAccountNewJourneyViewModel"/> class.
    /// </summary>
    public ActivateAccountNewJourneyViewModel(
        ISecurityService securityService,
        ICustomerCacheService customerCacheService,
        IApplicationMonitoringService applicationMonitoringService,
        ISMSServiceRetriever sMSServiceRetriever) : base(
            securityService,
            applicationMonitoringService,
            customerCacheService)
    {
        _sMSServiceRetriever = sMSServiceRetriever;

        SendVerificationCodeByMailCommand = new Command(async () => await SendVerificationCodeByMailAsync());
        SendVerificationCodeByMobileCommand = new Command(async () => await SendVerificationCodeByMobileAsync());

        // Returns to the app's starting point: the startup-view setting picks
        // StartupWithoutSignInView or LoginView as the new root. The login-exception handler is
        // detached first so this instance stops reacting once it leaves.
        CloseSignupCompletedCommand = new Command(() =>
        {
            var startupView = AppSettingsHelper.StartupViewSetting;
            UnsubscribeEvents();

            if (startupView.Equals(StartupViewEnum.StartupWithoutSignInView))
            {
                _navigationService.SetRootPage(ViewNames.StartupWithoutSignInView);
            }
            else
            {
                _navigationService.SetRootPage(ViewNames.LoginView);
            }
        });
    }

    #endregion

    #region  =========== Service event ===========
    /// <summary>
    /// Receives the outcome of the empty-password login from LoadDataUserAsync. INACTIVE_USER is
    /// the expected case and carries the ActivationInformation needed to send codes; any other
    /// error code shows a retry alert.
    /// </summary>
    private void SecurityService_OnLoginException(LoginExceptionEventArgs loginExceptionEventArgs)
    {
        try
        {
            if (loginExceptionEventArgs.Response.Data.Payload.Error.Equals("INACTIVE_USER"))
            {
                AccountActivation.ActivationInformation = loginExceptionEventArgs.Response.Data.Payload.ActivationInformation;

                // Only a nested property changed, so SetProperty never ran; raising the change on
                // AccountActivation makes bindings re-read the masked phone and email.
                OnPropertyChanged(nameof(AccountActivation));
            }
            else
            {
                _deviceCommunicatorService.PopupAlertAsync("Activar mi cuenta", "Se presentó un error al validar tu nombre de usuario, inténtalo de nuevo.");
            }
        }
        catch (Exception ex)
        {
            // Reached when, for example, Response, Data or Payload is null while the error is
            // read; the user sees the generic message and the exception is reported to App Center
            // with the class and handler names.
            _deviceCommunicatorService.PopupAlertAsync("Activar mi cuenta", TalvoDex.Mobile.Resources.AppResources.Application_Error_Message);

            // Send error and message
            Crashes.TrackError(ex, new Dictionary<string, string>
            {
                    { nameof(ActivateAccountNewJourneyViewModel), nameof(SecurityService_OnLoginException) }
            });
        }
    }
    #endregion
    #region Lifecycle Implementation

    /// <summary>
    /// Unsubscribes from events when the view is disappearing.
    /// </summary>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public override Task OnViewDisappearingAsync()
    {
        UnsubscribeEvents();
        return base.OnViewDisappearingAsync();
    }

    /// <summary>
    /// Handles navigation parameters passed to this view model.
    /// </summary>
    /// <param name="navigationParameters">The parameters passed during navigation.</param>
    public override async void NavigateParameters(INavigationParameters navigationParameters)
    {
        // If the passed AccountActivation already has ActivationInformation, as when
        // ActivateAccountViewModel navigates here, no server call is made; otherwise
        // LoadDataUserAsync fetches it.
        AccountActivation = navigationParameters.GetValue<AccountActivation>(Variables.AccountActivation);

        if (AccountActivation.ActivationInformation == null)
        {
            await LoadDataUserAsync();
        }
    }
    #endregion
    #region Overridden method
    public override async Task OnViewAppearingAsync()
    {
        // Pairs with UnsubscribeEvents in OnViewDisappearingAsync, so the handler is attached only
        // while the view is shown.
        _securityService.OnLoginException += SecurityService_OnLoginException;
        await base.OnViewAppearingAsync();
    }
    #endregion

    private async Task LoadDataUserAsync()
    {
        // Exceptions from the wrapped work are routed to HandleConnectionException instead of
        // escaping the command.
        await ExcecuteFuncAsync(async () =>
        {
            _applicationMonitoringService.TrackAccountManagement(
                "activate_account",
                "customer_username",
                AccountActivation.UserName);

            if (AccountActivation.UserName.IsNullOrEmpty())
            {
                await _deviceCommunicatorService.PopupAlertAsync("Activar mi cuenta", "Debes ingresar el tu nombre de usuario.");
                return;
            }

            // The password is empty and nothing is read from this call; the activation data
            // arrives only via SecurityService_OnLoginException.
            var loginRequest = ApiHelper.GetLoginRequest(AccountActivation.UserName, "");

            await _securityService.AuthenticateAsync(loginRequest);
        }, errorHandler: ExceptionHandlerHelper.HandleConnectionException);
    }

    /// <summary>
    /// Requests an activation OTP for one channel, using the user name as ReferenceCode and a
    /// device token obtained through the SMS retriever. A missing lookup result stops here with a
    /// retry alert.
    /// </summary>
    private async Task SendValidationCodeAsync(SendMethod method = SendMethod.ByMobileAndMail)
    {
        if (AccountActivation.ActivationInformation == null)
        {
            await _deviceCommunicatorService.PopupAlertAsync("Activar mi cuenta", "Se presentó un error al validar tu nombre de usuario, inténtalo de nuevo.");
            return;
        }

        var TokenDevice = OTPHelper.GetTokenDevice(_sMSServiceRetriever);

        var request = new ActivateAccountOTPRequest
        {
            ReferenceCode = AccountActivation.UserName,
            Datamap = new Container()
            {
                { "SendMethod", method },
                { "TokenDevice", TokenDevice }
            }
        };

        var response = await _securityService.GenerateActivateAccountOTPAsync(request);

        if (response.IsValidResponse())
        {
            // Request and response are stored on AccountActivation so they travel with it to the
            // signup-completed view.
            AccountActivation.ActivateAccountOTPRequest = request;
            AccountActivation.ActivateAccountOTPResponse = response.Data.Payload;
            // IsCheckout decides presentation: outside checkout the completed view replaces the
            // root, so the handler is detached first; in checkout it is pushed modally and this
            // view stays underneath.
            if (!AccountActivation.IsCheckout)
            {
                UnsubscribeEvents();
                _navigationService.SetRootPage(ViewNames.SignUpCompletedNewJourneyView, true, false,
                    new NavigationParameters
                    {
                        {Variables.ValidationCodeMessage, "Felicitaciones, Completaste tu Registro!!" },
                        {Variables.AccountActivation, AccountActivation }
                    });
            }
            else
            {
                await _navigationService.NavigateToModalAsync(ViewNames.SignUpCompletedNewJourneyView,
                     new NavigationParameters
                    {
                        {Variables.ValidationCodeMessage, "Felicitaciones, Completaste tu Registro!!" },
                        {Variables.AccountActivation, AccountActivation }
                     });
            }
        }
        else
        {
            // Any response failing IsValidResponse gets this one retry message; the user can tap a
            // send command again.
            await _deviceCommunicatorService.PopupAlertAsync("Activar mi cuenta", "Algo pasó al intentar enviarte el código de verificación, intenta nuevamente.");
        }
    }

    /// <summary>
    /// Sends only when a masked phone number is present; an empty value makes the tap do nothing,
    /// with no alert.
    /// </summary>
    private async Task SendVerificationCodeByMobileAsync()
    {
        await ExcecuteFuncAsync(async () =>
        {
            if (AccountActivation.ActivationInformation.MaskedPhoneNumber.IsNotNullOrEmpty())
            {
                await SendValidationCodeAsync(SendMethod.ByMobile);
            }
        }, errorHandler: ExceptionHandlerHelper.HandleConnectionException);
    }

    private async Task SendVerificationCodeByMailAsync()
    {
        await ExcecuteFuncAsync(async () =>
        {
            // Same rule for email: an empty masked email makes the tap do nothing.
            if (AccountActivation.ActivationInformation.MaskedEmail.IsNotNullOrEmpty())
            {
                await SendValidationCodeAsync(SendMethod.ByMail);
            }
        }, errorHandler: ExceptionHandlerHelper.HandleConnectionException);
    }

    /// <summary>
    /// Removing a handler that is not attached has no effect on a C# event, so this is called from
    /// every exit path without tracking whether it is subscribed.
    /// </summary>
    private void UnsubscribeEvents() => _securityService.OnLoginException -= SecurityService_OnLoginException;
}
