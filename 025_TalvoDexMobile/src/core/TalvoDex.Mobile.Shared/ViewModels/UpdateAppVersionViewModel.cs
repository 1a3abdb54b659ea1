/*
 * Shows a prompt telling the user to update the app, driven by navigation parameters.
 * NavigateParameters exposes the version-validation data for binding and keeps the name of the
 * page to go to afterwards. Tapping a store entry opens its store URL through the MAUI Launcher
 * inside ExcecuteFuncAsync, and connection failures go to
 * ExceptionHandlerHelper.HandleConnectionException. Closing replaces the root page with the stored
 * destination.
 */
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Shared.Helpers;
using System.Windows.Input;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class UpdateAppVersionViewModel : MobileViewModelBase
    {
        private AppVersionValidationDTO _appVersionValidation;
        /// <summary>
        /// Page name read from the navigation parameters and passed to SetRootPage by CloseCommand;
        /// it stays null until NavigateParameters has run.
        /// </summary>
        private string _navigateTo;

        #region [ comandos ]

        public ICommand CloseCommand { get; }

        public ICommand StoreInformationTappedCommand { get; }

        #endregion

        #region [ constructor ]

        public UpdateAppVersionViewModel()
        {
            CloseCommand = new Command(() => _navigationService.SetRootPage(_navigateTo));
            // The tapped store entry arrives as the command parameter and is passed on to
            // NavigateToStoreUrl, which opens that entry's StoreUrl.
            StoreInformationTappedCommand = new Command<AppVersionStoreInformationDTO>(async (AppVersionStoreInformationDTO appVersionStoreInformation) => await NavigateToStoreUrl(appVersionStoreInformation));
        }

        #endregion

        #region [ manejo navegacion ]

        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            AppVersionValidation = navigationParameters.GetValue<AppVersionValidationDTO>(Variables.AppVersionValidation);            
            _navigateTo = navigationParameters.GetValue<string>(Variables.NavigateTo);
        }
        
        public override async Task OnViewAppearingAsync()
        {
            await base.OnViewAppearingAsync();
        }
       
        private async Task NavigateToStoreUrl(AppVersionStoreInformationDTO appVersionStoreInformation)
        {
            await ExcecuteFuncAsync(async () =>
            {
                //https://learn.microsoft.com/en-us/dotnet/maui/platform-integration/communication/launcher
                await Launcher.OpenAsync(appVersionStoreInformation.StoreUrl);
                
            }, ExceptionHandlerHelper.HandleConnectionException);
        }
        #endregion

        #region [ propiedades ]

        public AppVersionValidationDTO AppVersionValidation
        {
            get => _appVersionValidation;
            set => SetProperty(ref _appVersionValidation, value);
        }

        #endregion
    }
}
