/*
 * Runs the login screen. Authenticate checks that both fields are filled, asks the security
 * service to authenticate, and, once authenticated, loads the customer for the current branch
 * office and syncs client messages. It then sends the user to a password change view, a two-factor
 * verification view, or the main view. Login failures arrive through the security service's
 * OnLoginException event, which is attached while the view is shown. An inactive-user error offers
 * account activation, and any other error shows a generic alert. The other commands open sign-up
 * modals, open chat or close the modal.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Enums;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using Evmeria.Mobile.Core.Enums;
using Evmeria.Mobile.Core.Helpers;
using Evmeria.Mobile.Core.Interfaces;
using Microsoft.AppCenter.Crashes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using System.Windows.Input;
using ExceptionHandlerHelper = TalvoDex.Mobile.Shared.Helpers.ExceptionHandlerHelper;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class LoginViewModel : MobileViewModelBase
    {
        #region Private Properties
        private readonly ISecurityService _securityService;
        private readonly ICustomerCacheService _customerCacheService;
        private readonly IShoppingCartService _shoppingCartService;
        private readonly IClientMessageCacheService _clientMessageCacheService;
        private readonly IRemoteSettingsCacheService _settingsCacheService;
        private readonly IAccountCacheService _accountCacheService;
        private readonly IShoppingCartCacheService _shoppingCartCacheService;

        /// <summary>
        /// Username and Password are bound through their properties and read only when Authenticate
        /// runs.
        /// </summary>
        private string _username;
        private string _password;
        private bool _showPassword;
        private string _chatIcon;
        private string _usernameText;
        #endregion

        #region Public Properties
        public ICommand AuthenticateCommand { get; }
        public ICommand ChatCommand { get; }
        public ICommand SignUpCommand { get; }
        public ICommand SignUpByMobileCommand { get; }
        public ICommand CloseCommand { get; }
        #endregion

        #region Constructors
        public LoginViewModel(ISecurityService securityService, ICustomerCacheService customerCacheService,
            IShoppingCartService shoppingCartService, IClientMessageCacheService clientMessageCacheService,
            IRemoteSettingsCacheService settingsCacheService, IAccountCacheService accountCacheService,
            IShoppingCartCacheService shoppingCartCacheService)
        {
            _securityService = securityService;
            _customerCacheService = customerCacheService;
            _shoppingCartService = shoppingCartService;
            _clientMessageCacheService = clientMessageCacheService;
            _settingsCacheService = settingsCacheService;
            _accountCacheService = accountCacheService;
            _shoppingCartCacheService = shoppingCartCacheService;

            // Each command wraps an async call in a lambda, so the Command itself returns before
            // the awaited work finishes.
            AuthenticateCommand = new Command(async () => await Authenticate());
            SignUpCommand = new Command(async () => await _navigationService.NavigateToModalAsync(ViewNames.SignUpManageView));
            ChatCommand = new Command(async () => await WebNavigationHelper.NavigateToChatViewAsync(ViewName));
            SignUpByMobileCommand = new Command(async () => await _navigationService.NavigateToModalAsync(ViewNames.SignUpByMobileView));
            CloseCommand = new Command(async () => await _navigationService.PopModalAsync());
        }
        #endregion

        #region Public Methods
        public override async Task OnViewAppearingAsync()
        {
            // This subscription is paired with UnsubscribeEvents in OnViewDisappearingAsync, so
            // the handler is attached only between appearing and disappearing.
            _securityService.OnLoginException += SecurityService_OnLoginException;

            GetChatIcon();

            SetUsernamePlaceholder();

            await base.OnViewAppearingAsync();
        }

        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            base.NavigateParameters(navigationParameters);

            // FullScreen is optional; when the parameter is absent, the nullable result has no
            // value and the previous FullScreen is kept.
            var fullScreen = navigationParameters.GetValue<FullScreenType?>(Variables.FullScreen);

            if (fullScreen.HasValue)
            {
                FullScreen = fullScreen;
            }
        }

        /// <summary>
        /// The try/catch keeps any failure inside this async void handler, including a null
        /// anywhere along Response.Data.Payload. The failure is shown as a generic alert and
        /// reported to App Center Crashes, tagged with this class and method name.
        /// </summary>
        private async void SecurityService_OnLoginException(LoginExceptionEventArgs loginExceptionEventArgs)
        {
            try
            {
                // Only an exact "INACTIVE_USER" error code leads to the activation prompt; the
                // server's ErrorDescription becomes the first part of that prompt.
                if (loginExceptionEventArgs.Response.Data.Payload.Error.Equals("INACTIVE_USER"))
                {
                    await ActivateAccountAsync(loginExceptionEventArgs.Response.Data.Payload.ErrorDescription);
                }
                else
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Autenticación", "No es posible autenticar el usuario, por favor verifica el usuario y la contraseña.");
                }
            }
            catch (Exception ex)
            {
                await _deviceCommunicatorService.PopupAlertAsync("Autenticación", AppResources.Application_Error_Message);
                Crashes.TrackError(ex, new Dictionary<string, string> { { nameof(LoginViewModel), nameof(SecurityService_OnLoginException) } });
            }
        }

        public override Task OnViewDisappearingAsync()
        {
            UnsubscribeEvents();

            return base.OnViewDisappearingAsync();
        }
        #endregion

        #region Private Methods
        private async Task Authenticate()
        {
            // Returns before any service call, so an empty username or password never reaches the
            // security service.
            if (Username.IsNullOrEmpty() || Password.IsNullOrEmpty())
            {
                await _deviceCommunicatorService.PopupAlertAsync("Autenticación", "Olvidaste ingresar tu usuario o contraseña", "Aceptar");
                return;
            }

            await ExcecuteFuncAsync(async () =>
            {
                var loginRequest = ApiHelper.GetLoginRequest(Username, Password);

                // The return value is not read; success is checked afterwards through
                // IsAuthenticatedAsync. When it is false, nothing more happens here.
                await _securityService.AuthenticateAsync(loginRequest);

                if (await _securityService.IsAuthenticatedAsync())
                {
                    var account = await _securityService.GetAccountAsync();
                    var branchOffice = await CustomerHelper.GetBranchOfficeAsync();
                    // The customer is looked up by the id of the branch office that CustomerHelper
                    // currently reports.
                    var customerResponse = await _customerCacheService.GetAsync(branchOffice.Id);

                    // If the customer cannot be loaded, the user is logged off so no authenticated
                    // session remains without customer data, and the service's own message is
                    // shown.
                    if (!customerResponse.Success)
                    {
                        await _securityService.LogOffAsync();
                        await _deviceCommunicatorService.PopupAlertAsync("Autenticación", customerResponse.Message, "Aceptar");
                        return;
                    }

                    // The customer is saved before the message sync and before the checks below,
                    // so it stays cached even when the flow stops at password change or two-factor
                    // verification.
                    _customerCacheService.Save(customerResponse.CustomerActiveInformation);

                    await _clientMessageCacheService.Sync();

                    // The password change check comes first; on this path the flow returns before
                    // SaveAccountRestrictions, so account restrictions are not stored.
                    if (account.User.Status == UserStatusType.ChangePassword)
                    {
                        await _deviceCommunicatorService.PopupAlertAsync("Autenticación", "Por seguridad es necesario que cambies tu contraseña.", "Aceptar");
                        await _navigationService.NavigateToModalAsync(ViewNames.VerifyAccountChangePasswordView);
                        return;
                    }

                    // SaveAccountRestrictions both stores the restrictions for this account and
                    // returns them; the returned Requires2FA flag picks the next step.
                    var accountManagementRestrictions = _accountCacheService.SaveAccountRestrictions(account);

                    if (accountManagementRestrictions.Requires2FA)
                    {
                        await _navigationService.NavigateToModalAsync(ViewNames.VerifyAccountConsultingUserTypeView);
                        return;
                    }

                    // The login-error handler is removed before leaving the screen for the main
                    // view.
                    UnsubscribeEvents();

                    // The order is initial-page sync, then cart cache, then SetRootPage, which
                    // makes MainView the root once both loads have finished.
                    await SyncInitialPageAsync();

                    await LoadCacheCartAsync();

                    _navigationService.SetRootPage(ViewNames.MainView);
                }
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        private async Task LoadCacheCartAsync()
        {
            await _shoppingCartCacheService.LoadShoppingCartCacheAsync();
        }

        private async Task SyncInitialPageAsync()
        {
            // The initial page is synced for the id of the customer's current address.
            var customerAddress = await CustomerHelper.GetAddressAsync();

            await _settingsCacheService.SyncInitialPageAsync(customerAddress.Id);
        }

        private void GetChatIcon()
        {
            // The null-conditional access leaves ChatIcon null when no chat icon setting is
            // cached.
            var settingsDTO = _settingsCacheService.GetChatIcon();

            ChatIcon = settingsDTO?.Value;
        }

        private async Task ActivateAccountAsync(string message)
        {
            // Joins the server's description and the activation question with a single space.
            var messageValue = $"{message} {AppResources.ActivateAccountQuestion_MessageText}";

            // The callback passed to the two-button alert opens the activation view and passes the
            // trimmed username inside an AccountActivation.
            await _deviceCommunicatorService.PopupAlertAsync("Autenticación", messageValue, "Si", "No",
                AlertType.LeftRightButtons, async () =>
                {
                    await _navigationService.NavigateToModalAsync(ViewNames.ActivateAccountView, new NavigationParameters
                    {
                        { Variables.AccountActivation, new AccountActivation { UserName = Username.Trim() } }
                    });
                });
        }

        private void UnsubscribeEvents()
        {
            _securityService.OnLoginException -= SecurityService_OnLoginException;
        }

        private void SetUsernamePlaceholder()
        {
            // A non-empty remote label replaces the "UsernameText" resource as the username
            // placeholder.
            UsernameText = _settingsCacheService.SignInUserPlaceholderLabel.IsNullOrEmpty()
                ? ResourceHelper.Get<string>("UsernameText")
                : _settingsCacheService.SignInUserPlaceholderLabel;
        }
        #endregion

        #region Public UI Properties
        public string Username
        {
            get => _username;
            set => SetProperty(ref _username, value);
        }

        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        public bool ShowPassword
        {
            get => _showPassword;
            set => SetProperty(ref _showPassword, value);
        }

        /// <summary>
        /// Read fresh from AppSettingsHelper on each access; it has no backing field or change
        /// notification.
        /// </summary>
        public string Startup => AppSettingsHelper.StartupViewSetting.ToString();

        public string ChatIcon
        {
            get => _chatIcon;
            set => SetProperty(ref _chatIcon, value);
        }

        public string UsernameText
        {
            get => _usernameText;
            set => SetProperty(ref _usernameText, value);
        }

        /// <summary>
        /// A plain auto-property: unlike the others, it does not go through SetProperty.
        /// </summary>
        public FullScreenType? FullScreen { get; set; }

        #endregion
    }
}
