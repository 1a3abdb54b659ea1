/*
 * Backs the account management menu. Password reminder, user reminder and account activation each
 * open a fixed modal view through NavigateToAsync, and sign-up picks its view from the startup
 * setting. The exposed flags and the startup name are read from AppSettingsHelper on each get.
 */
using Evmeria.Mobile.Core;
using CommunityToolkit.Mvvm.ComponentModel;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using System.Threading.Tasks;
using System.Windows.Input;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class SignUpManageViewModel : MobileViewModelBase
    {
        public ICommand RememberMyPasswordCommand { get; }
        public ICommand RememberMyUserCommand { get; }
        public ICommand SignUpCommand { get; }
        public ICommand ActivateAccountCommand { get; }

        public SignUpManageViewModel()
        {
            Title = "Gestiona tu Cuenta";

            RememberMyPasswordCommand = new Command(async () =>
            {
                await NavigateToAsync(ViewNames.RememberMyPasswordView);
            });

            RememberMyUserCommand = new Command(async () =>
            {
                await NavigateToAsync(ViewNames.RememberMyUserView);
            });

            SignUpCommand = new Command(async () =>
            {
                await SignUpAsync();
            });

            ActivateAccountCommand = new Command(async () =>
            {
                await NavigateToAsync(ViewNames.ActivateAccountView);
            });
        }

        /// <summary>
        /// Computed on every get, so the view reflects the current setting rather than a value
        /// stored here.
        /// </summary>
        public bool IsSignUpEnabled => AppSettingsHelper.IsSignUpEnabled;

        public bool IsComercialInformation => AppSettingsHelper.IsEnableComercialInformation;

        public string Startup => AppSettingsHelper.StartupViewSetting.ToString();

        /// <summary>
        /// The half-second wait stays inside the ExcecuteFuncAsync call, so the call ends only
        /// after both the modal push and the wait. Connection errors go to
        /// HandleConnectionException.
        /// </summary>
        private async Task NavigateToAsync(string viewName)
        {
            await ExcecuteFuncAsync(async () =>
            {
                await _navigationService.NavigateToModalAsync(viewName);
                await Task.Delay(500);

            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        public override async Task OnViewAppearingAsync()
        {
            await base.OnViewAppearingAsync();
        }

        /// <summary>
        /// B2C opens SignUpB2CView, while B2B and any other value open SignUpB2BView. This call
        /// passes no connection exception handler, unlike NavigateToAsync.
        /// </summary>
        private async Task SignUpAsync()
        {
            await ExcecuteFuncAsync(async () =>
            {
                var startup = AppSettingsHelper.StartupViewSetting;

                var startupViewName = string.Empty;

                switch (startup)
                {
                    case StartupViewEnum.B2C:
                        startupViewName = ViewNames.SignUpB2CView;
                        break;

                    case StartupViewEnum.B2B:
                        startupViewName = ViewNames.SignUpB2BView;
                        break;

                    default:
                        startupViewName = ViewNames.SignUpB2BView;
                        break;
                }

                await _navigationService.NavigateToModalAsync(startupViewName);
                await Task.Delay(500);
            });
        }
    }
}
