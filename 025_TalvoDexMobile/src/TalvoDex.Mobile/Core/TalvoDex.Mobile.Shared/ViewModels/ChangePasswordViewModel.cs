/*
 * Change-password screen built on the shared password-change base. It checks the current, new and
 * confirmation entries locally, asks for confirmation, calls the base UpdatePasswordAsync and, on
 * success, logs the user off so they must sign in again. A navigation parameter can mark the
 * change as required; this sets a flag and an explanatory label, which are announced to bindings
 * when the view appears. SetStrongPasswordLevel feeds a strength helper that writes the bar color,
 * level and label properties.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core.Enums;
using Controls.UserDialogs.Maui;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.ViewModels;

internal class ChangePasswordViewModel : ChangePasswordProcessViewModelBase
{
    #region Properties

    private bool _passwordChangeRequired;
    private string _passwordChangeRequiredlabel;
    private bool _showCurrentPassword;
    private bool _showConfirmPassword;
    private bool _showNewPassword;
    private string _strongPasswordLabel;
    private Color _strongBarPasswordColor;
    private decimal _strongPasswordLevel;
    private string _currentPassword;
    private string _newPassword;
    private string _confirmPassword;

    public ICommand ChangePasswordCommand { get; }

    public ChangePasswordViewModel(
        ISecurityService securityService,
        IApplicationMonitoringService applicationMonitoringService,
        ISendVerificationCodeService sendVerificationCodeService,
        ICustomerAddressService customerAddressService,
        ICustomerCacheService customerCacheService,
        ICustomerService customerService,
        ISMSServiceRetriever sMSServiceRetriever) : base(applicationMonitoringService, securityService, sendVerificationCodeService, customerAddressService, customerCacheService, customerService, sMSServiceRetriever)
    {
        Title = "Cambiar Contraseña";

        ChangePasswordCommand = new Command(async () => await VerifyInformationAsync());
    }

    /// <summary>
    /// Checks run in order and stop at the first failure, each with its own alert: a blank or
    /// whitespace field, new and confirmation differing after trimming, new equal to current after
    /// trimming, then the helper's strength rule. For example, current "Abc12345" and new "
    /// Abc12345 " both trim to the same text, so the third check rejects them.
    /// </summary>
    private async Task VerifyInformationAsync()
    {
        if (CurrentPassword.IsNullOrWhiteSpace() || NewPassword.IsNullOrWhiteSpace() || ConfirmPassword.IsNullOrWhiteSpace())
        {
            await _deviceCommunicatorService.PopupAlertAsync("Cambio de contraseña", "Debes ingresar la contraseña actual, la nueva contraseña y la confirmación.");

            return;
        }
        else if (!NewPassword.Trim().Equals(ConfirmPassword.Trim()))
        {
            await _deviceCommunicatorService.PopupAlertAsync("Cambio de contraseña", "La nueva contraseña no es igual a la confirmación.");

            return;
        }
        else if (NewPassword.Trim().Equals(CurrentPassword.Trim()))
        {
            await _deviceCommunicatorService.PopupAlertAsync("Cambio de contraseña", "La nueva contraseña no puede ser igual a la contraseña actual.");

            return;
        }
        else if (PasswordSecurityCheckHelper.IsValidPassword(NewPassword.Trim(), 8, 4, false, true, true, true).Equals(false))
        {
            await _deviceCommunicatorService.PopupAlertAsync("Cambio de contraseña", "En la contraseña debes tener en cuenta: Caracteres alfanuméricos, Mayúsculas, minúsculas y debe tener como mínimo 8 caracteres.");

            return;
        }

        await ChangePasswordAsync();
    }

    /// <summary>
    /// Runs the update only after the user accepts the confirmation dialog. change_password is
    /// tracked before the call, so it counts attempts; the base records password_success only on
    /// success. The trimmed values sent are the same ones VerifyInformationAsync checked.
    /// </summary>
    protected async Task ChangePasswordAsync()
    {
        await _deviceCommunicatorService.PopupAlertAsync(
           "Cambio de contraseña",
           "Vas a cambiar la contraseña, deseas continuar?",
           "Aceptar",
           "Cancelar",
            AlertType.Confirmation,
            async () =>
            {
                _applicationMonitoringService.TrackAccountManagement("change_password", "action", "Changed");
                await ExcecuteFuncAsync(
                    async () =>
                    {
                        UpdatePasswordResponse response = await UpdatePasswordAsync(CurrentPassword.Trim(), NewPassword.Trim(), ConfirmPassword.Trim());
                        // A null response means the base has already alerted the user or logged
                        // the exception, so nothing more happens here. On success the user is
                        // logged off right after being told they must authenticate again.
                        if (response != null)
                        {

                            await _deviceCommunicatorService.PopupAlertAsync("Cambio de contraseña", "La contraseña se ha actualizado. Debes autenticarte nuevamente.");
                            await LogOffAsync(true);
                        }
                    },
                    ex =>
                    {
                        _ = _deviceCommunicatorService.PopupAlertAsync("Cambio de contraseña", "Ocurrió un error cerrando sesión");
                    });
            });
    }

    #endregion


    #region Metodos

    public override async Task OnViewClosingAsync()
    {
        await base.OnViewClosingAsync();
    }

    public override async Task OnViewAppearingAsync()
    {
        // NavigateParameters writes the backing fields directly, without notifications, so these
        // two calls are what make bindings show the required-change flag and label.
        OnPropertyChanged(nameof(PasswordChangeRequired));
        OnPropertyChanged(nameof(PasswordChangeRequiredlabel));

        await base.OnViewAppearingAsync();
    }

    /// <summary>
    /// Only an explicit true marks the change as required; a missing parameter or false leaves the
    /// flag false and the label null.
    /// </summary>
    public override void NavigateParameters(INavigationParameters navigationParameters)
    {
        var passwordChangeRequired = navigationParameters.GetValue<bool?>(Variables.PasswordChangeRequired);

        if (passwordChangeRequired!=null && passwordChangeRequired.Value)
        {
            _passwordChangeRequired = passwordChangeRequired.Value;
            _passwordChangeRequiredlabel = "Por seguridad es necesario que cambies tu contraseña.";            
        }

        base.NavigateParameters(navigationParameters);
    }

    /// <summary>
    /// Scores the raw password with the helper and passes selectors for the three strength
    /// properties, so the helper sets the color, level and label on this instance from that one
    /// score.
    /// </summary>
    public void SetStrongPasswordLevel(string password)
    {
        int level = PasswordSecurityCheckHelper.GetPasswordStrength(password);
        PasswordSecurityCheckHelper.SetStrongPasswordLevelControls
            (this, level,
            m => m.StrongBarPasswordColor,
            m => m.StrongPasswordLevel,
            m => m.StrongPasswordLabel);
    }
    #endregion

    #region Propertis
    
    public bool PasswordChangeRequired
    {
        get => _passwordChangeRequired;
        set => SetProperty(ref _passwordChangeRequired, value);
    }

    public string PasswordChangeRequiredlabel
    {
        get => _passwordChangeRequiredlabel;
        set => SetProperty(ref _passwordChangeRequiredlabel, value);
    }   

    public bool ShowCurrentPassword
    {
        get => _showCurrentPassword;
        set => SetProperty(ref _showCurrentPassword, value);
    }

    public bool ShowNewPassword
    {
        get => _showNewPassword;
        set => SetProperty(ref _showNewPassword, value);
    }

    public bool ShowConfirmPassword
    {
        get => _showConfirmPassword;
        set => SetProperty(ref _showConfirmPassword, value);
    }



    public decimal StrongPasswordLevel
    {
        get => _strongPasswordLevel;
        set => SetProperty(ref _strongPasswordLevel, value);
    }
    
    public Color StrongBarPasswordColor
    {
        get => _strongBarPasswordColor;
        set => SetProperty(ref _strongBarPasswordColor, value);
    }

    public string StrongPasswordLabel
    {
        get => _strongPasswordLabel;
        set => SetProperty(ref _strongPasswordLabel, value);
    }

    public string CurrentPassword
    {
        get => _currentPassword;
        set => SetProperty(ref _currentPassword, value);
    }

    public string NewPassword
    {
        get => _newPassword;
        set => SetProperty(ref _newPassword, value);
    }

    public string ConfirmPassword
    {
        get => _confirmPassword;
        set => SetProperty(ref _confirmPassword, value);
    }

    #endregion

}
