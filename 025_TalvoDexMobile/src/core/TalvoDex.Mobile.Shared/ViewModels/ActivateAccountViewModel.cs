/*
 * Lets a user enter a user name and learn whether the account needs activating, then hands off to
 * ActivateAccountNewJourneyView. ValidateUsernameAsync attempts a login with an empty password;
 * the reply is handled in the OnLoginException handler, which on INACTIVE_USER builds or reuses an
 * AccountActivation with the entered name and the returned ActivationInformation and sets the next
 * view as root. The handler is attached on appearing and detached on disappearing, before that
 * navigation and in the sign-in command.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Mobile.Core;
using Evmeria.Core.Mvvm;
using Microsoft.AppCenter.Crashes;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services;
using System.Windows.Input;
using Evmeria.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Shared.Resources;
using Evmeria.Core.Extensions;
using TalvoDex.Mobile.Services.Constants;
using System;

namespace TalvoDex.Mobile.Shared.ViewModels;

internal class ActivateAccountViewModel : MobileViewModelBase
{
    #region  =========== Field members ===========
    private readonly IApplicationMonitoringService _applicationMonitoringService;
    private readonly ISecurityService _securityService;

    private string _username;
    private string _activateAccountWatermarkText;
    private bool _isDisabledUsername;
    /// <summary>
    /// Set when navigation passes an AccountActivation, otherwise created in ActivateAccount; when
    /// passed in, it also locks the user name field.
    /// </summary>
    private AccountActivation _accountActivation;
    #endregion

    #region  =========== Command members ===========

    public ICommand SendVerificationCodeCommand { get; }

    public ICommand SignInCommand { get; }
    #endregion

    #region  =========== Properties members ===========

    public string Username
    {
        get => _username;
        set => SetProperty(ref _username, value);
    }

    public string ActivateAccountWatermarkText
    {
        get => _activateAccountWatermarkText;
        set => SetProperty(ref _activateAccountWatermarkText, value);
    }

    public bool IsEnableComercialInformation => AppSettingsHelper.IsEnableComercialInformation;

    public bool IsDisabledUsername
    {
        get => _isDisabledUsername;
        set => SetProperty(ref _isDisabledUsername, value);
    }

    #endregion

    #region  =========== Constructors ===========

    /// <summary>
    /// Initializes a new instance of the <see cref="ActivateAccountViewModel"/> class.
    /// </summary>
    public ActivateAccountViewModel(IApplicationMonitoringService applicationMonitoringService,
        ISecurityService securityService)
    {
        Title = "Activar mi cuenta";
        _applicationMonitoringService = applicationMonitoringService;
        _securityService = securityService;

        SendVerificationCodeCommand = new Command(async () => await ValidateUsernameAsync());

        // Going back to login detaches the login-exception handler first, so later failed logins
        // are no longer handled by this instance.
        SignInCommand = new Command(() => ExcecuteFunc(() =>
        {
            UnsubscribeEvents();
            _navigationService.SetRootPage(ViewNames.LoginView);
        }));
    }

    #endregion

    #region  =========== Service event ===========

    /// <summary>
    /// INACTIVE_USER is the only error that continues the flow; another error code shows a retry
    /// alert, and a null in the response chain lands in the catch, which alerts generically and
    /// reports to App Center.
    /// </summary>
    private void SecurityService_OnLoginException(LoginExceptionEventArgs loginExceptionEventArgs)
    {
        try
        {
            if (loginExceptionEventArgs.Response.Data.Payload.Error.Equals("INACTIVE_USER"))
            {                
                ActivateAccount(loginExceptionEventArgs.Response.Data.Payload.ActivationInformation);
            }
            else
            {
                _deviceCommunicatorService.PopupAlertAsync("Activar mi cuenta", "Se presentó un error al validar tu nombre de usuario, inténtalo de nuevo.");
            }
        }
        catch (Exception ex)
        {
            _deviceCommunicatorService.PopupAlertAsync("Activar mi cuenta", TalvoDex.Mobile.Resources.AppResources.Application_Error_Message);

            // Send error and message
            Crashes.TrackError(ex, new Dictionary<string, string>
            {
                    { nameof(ActivateAccountViewModel), nameof(SecurityService_OnLoginException) }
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
    public override void NavigateParameters(INavigationParameters navigationParameters)
    {
        _accountActivation = navigationParameters.GetValue<AccountActivation>(TalvoDex.Mobile.Services.Constants.Variables.AccountActivation);

        // A passed AccountActivation prefills the user name and disables editing, so the lookup
        // runs for that account; without one the field stays empty and editable.
        if (_accountActivation != null)
        {
            Username = _accountActivation.UserName;
            IsDisabledUsername = true;
        }
    }
    #endregion
    #region Overridden method
    public override async Task OnViewAppearingAsync()
    {
        _securityService.OnLoginException += SecurityService_OnLoginException;

        await base.OnViewAppearingAsync();

        // The field hint follows the commercial-information setting: a user name when enabled,
        // otherwise email or mobile.
        if (IsEnableComercialInformation)
        {
            ActivateAccountWatermarkText = "Nombre de Usuario";
        }
        else
        {
            ActivateAccountWatermarkText = "Correo electrónico / Celular";
        }
    }
    #endregion

    public async Task ValidateUsernameAsync()
    {
        await ExcecuteFuncAsync(async () =>
        {
            // Tracking runs before the empty check, so empty submissions are recorded too.
            _applicationMonitoringService.TrackAccountManagement(
                "activate_account",
                "customer_username",
                Username);

            if (Username.IsNullOrEmpty())
            {
                await _deviceCommunicatorService.PopupAlertAsync("Activar mi cuenta", "Debes ingresar el tu nombre de usuario.");
                return;
            }

            // The password is empty and the call's result is not read; the flow continues only in
            // SecurityService_OnLoginException.
            var loginRequest = ApiHelper.GetLoginRequest(Username, "");

            await _securityService.AuthenticateAsync(loginRequest);
        });
    }

    private void ActivateAccount(ActivationInformation activationInformation)
    {
        // Without activation data nothing happens: no alert, no navigation, and the handler stays
        // attached for another attempt.
        if (activationInformation == null)
        {
            return;
        }

        if(_accountActivation == null)
        {
            _accountActivation = new AccountActivation();
        }

        // The name comes from the field at the moment the exception arrives; for a passed
        // AccountActivation the field is locked, so it matches.
        _accountActivation.UserName = Username;
        _accountActivation.ActivationInformation = activationInformation;

        // Detached before SetRootPage so this instance no longer reacts to login exceptions once
        // it is replaced.
        UnsubscribeEvents();

        _navigationService.SetRootPage(ViewNames.ActivateAccountNewJourneyView, true, false,
            new NavigationParameters
            {
                        { TalvoDex.Mobile.Services.Constants.Variables.AccountActivation,  _accountActivation}
            });
    }

    private void UnsubscribeEvents() => _securityService.OnLoginException -= SecurityService_OnLoginException;
}
