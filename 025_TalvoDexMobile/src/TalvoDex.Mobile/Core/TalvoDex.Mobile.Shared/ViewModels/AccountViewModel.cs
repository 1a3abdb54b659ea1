/*
 * Backs the account screen: it shows the signed-in customer's name, photo and chat icon, loads the
 * account menu and the branch-office list, and lets the user change office, open an option, call
 * support or sign out. OnViewAppearingAsync drives loading; for an authenticated user it fills the
 * profile fields synchronously, runs three loaders concurrently, each with its own busy flag, and
 * then subscribes to CustomerHelper.BranchOfficeChanged. OnViewDisappearingAsync removes that
 * subscription, so the handler is attached only while the view is showing. A branch change picked
 * here goes through SetSelectedBranchOfficeAsync to CustomerHelper, whose change event brings
 * control back to CustomerHelper_BranchOfficeChanged to resync the cached customer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Evmeria.Core.Api;
using Evmeria.Core.Configuration;
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core.Enums;
using Evmeria.Mobile.Core.Interfaces;
using Controls.UserDialogs.Maui;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class AccountViewModel : SecureViewModelBase
    {
        private readonly IRemoteSettingsCacheService _settingsCacheService;
        private readonly IAccountCacheService _accountCacheService;
        private readonly IAccountService _accountHelperService;
        private readonly ISettingsPublicService _settingsPublicService;

        private string _selectedBranchOffice;
        private string _name;
        private string _imageBaseUrl;
        private string _imageUrl;
        private string _chatIcon;

        private AccountOptionCollection _options;

        /// <summary>
        /// Set after the first full user-tracking call, so TrackUser runs once per instance while
        /// TrackUserLogIn runs on every appearance.
        /// </summary>
        private bool _isUserEventLogged;

        /// <summary>
        /// One busy flag per loader, because the three loaders run at the same time and must not
        /// share a flag.
        /// </summary>
        private bool _isProcessingAccountOptions = false;
        private bool _isProcessingBranchOffices = false;
        private bool _isProcessingBranchOffice = false;

        public ObservableList<string> BranchOffices { get; set; } = new ObservableList<string>();

        public ICommand CloseSessionCommand { get; }
        public ICommand ShowPageCommand { get; }
        public ICommand ChatCommand { get; }
        public ICommand CellphoneCommand { get; }
        public ICommand AppVersionCommand { get; }

        public AccountViewModel(ICustomerCacheService customerCacheService, ISecurityService securityService, IApplicationMonitoringService applicationMonitoringService, IRemoteSettingsCacheService settingsCacheService, IAccountCacheService accountCacheService, IAccountService accountHelperService, ISettingsPublicService settingsPublicService) : base(securityService, applicationMonitoringService, customerCacheService)
        {
            // Title is also the heading of the sign-out confirmation and error alerts.
            Title = "Cuenta";
            _settingsCacheService = settingsCacheService;
            _accountCacheService = accountCacheService;
            _accountHelperService = accountHelperService;
            _settingsPublicService = settingsPublicService;

            CloseSessionCommand = new Command(async () => await LogOff());
            ShowPageCommand = new Command<AccountOption>(async (AccountOption selectedOption) => await NavigateToOptionView(selectedOption));
            // The command does not await ExecuteCellphoneCommandAsync; that method reports its own
            // failures through ExcecuteFuncAsync.
            CellphoneCommand = new Command(() => ExecuteCellphoneCommandAsync());
            ChatCommand = new Command(async () => await ExcecuteFuncAsync(async () =>
            {
                await WebNavigationHelper.NavigateToChatViewAsync(ViewName);
            }));
            // The alert shows the configured app name and this installation's identifier.
            AppVersionCommand = new Command(async () => await _deviceCommunicatorService.PopupAlertAsync(ConfigurationManager.AppSettings.AppName, Evmeria.Mobile.Core.Application.InstallationId));
        }

        public override async Task OnViewAppearingAsync()
        {
            await ExcecuteFuncAsync(() => base.OnViewAppearingAsync(), ExceptionHandlerHelper.HandleConnectionException);
            // Shown for a signed-out user, who then gets no profile, options or branch data and no
            // change-event subscription.
            ShowNotAuthenticatedUserControl = !IsUserAuthenticated;

            if (IsUserAuthenticated.Equals(false))
            {
                return;
            }

            GetChatIcon();
            GetCustomerInformation();

            // Each loader starts when it is called while the list is built, so all three are
            // already running before Task.WhenAll awaits them.
            var taskCollection = new List<Task>
            {
                GetAccountOptionsAsync(),
                GetBranchOfficesAsync(),
                SetCurrentBranchOfficeAsync()
            };

            await ExcecuteFuncAsync(async () =>
            {
                await Task.WhenAll(taskCollection);
            });
            // Subscribed only after loading completes, which means the initial
            // SetSelectedBranchOfficeAsync call has already finished before this view handles any
            // change event.
            CustomerHelper.BranchOfficeChanged += CustomerHelper_BranchOfficeChanged;
        }

        private void GetCustomerInformation()
        {
            CustomerActiveInformationDTO customerInformation = _customerCacheService.Get();
            // Missing names concatenate as empty strings: with no cached customer Name becomes a
            // single space, and "Ana" and "Ruiz" become "Ana Ruiz".
            Name = customerInformation?.BasicInformation?.FirstName + " " + customerInformation?.BasicInformation?.LastName;

            // The nullable comparison with true is false when the customer, its basic information
            // or the URL is missing or empty, and in each of those cases the configured image URL
            // is used as the base.
            ImageBaseUrl = !customerInformation?.BasicInformation?.ImageBaseUrl.IsNullOrEmpty() == true ? customerInformation?.BasicInformation?.ImageBaseUrl : AppSettingsHelper.ImageURL;
            // The photo path is built from the identification: identification 123 gives the base
            // followed by "people/123.png".
            ImageUrl = ImageBaseUrl + "people/" + customerInformation?.BasicInformation?.Identification + ".png";
        }

        private Task GetAccountOptionsAsync()
        {
            return ExcecuteFuncAsync(async () =>
            {
                // A read-only account gets an empty option collection without calling the account
                // service.
                Options = _accountCacheService.GetAccountRestrictions().ReadOnly ? new AccountOptionCollection() : await _accountHelperService.GetOptionCollectionAsync();
            }, isBusy => _isProcessingAccountOptions = isBusy, () => _isProcessingAccountOptions);
        }

        private Task GetBranchOfficesAsync()
        {
            return ExcecuteFuncAsync(async () =>
            {
                ObservableList<string> branchOffices = await CustomerHelper.GetBranchOfficeDescriptionsAsync();
                // The bound list is updated in place rather than replaced: descriptions not yet
                // shown are added, then any shown description no longer returned is removed.
                IEnumerable<string> newItems = branchOffices.Where(branchOffice => !BranchOffices.Contains(branchOffice));
                BranchOffices.AddRange(newItems);
                List<string> itemsToRemove = new List<string>();
                // Iterating a copy lets Remove change BranchOffices inside the loop without
                // altering the sequence being enumerated.
                itemsToRemove.AddRange(BranchOffices);

                foreach (string branchOffice in itemsToRemove)
                {
                    if (!branchOffices.Where(a => a.Equals(branchOffice)).Any())
                    {
                        BranchOffices.Remove(branchOffice);
                    }
                }
            }, isBusy => _isProcessingBranchOffices = isBusy, () => _isProcessingBranchOffices);
        }

        private Task SetCurrentBranchOfficeAsync()
        {
            return ExcecuteFuncAsync(async () =>
            {
                string branchOffice = await CustomerHelper.GetBranchOfficeDescriptionAsync();
                // On the first appearance SelectedBranchOffice is empty, so the stored office is
                // applied without a prompt; on later appearances the same description usually
                // matches the current office and is reassigned without a prompt.
                await SetSelectedBranchOfficeAsync(branchOffice);
                Account account = await _securityService.GetAccountAsync();
                CustomerActiveInformationDTO customer = _customerCacheService.Get();

                if (!_isUserEventLogged)
                {
                    BranchOffice branchOfficeDetails = await CustomerHelper.GetBranchOfficeAsync();
                    _applicationMonitoringService.TrackUser(account, customer, branchOfficeDetails);
                    _isUserEventLogged = true;
                }

                _applicationMonitoringService.TrackUserLogIn(account.User.Username);
            }, isBusy => _isProcessingBranchOffice = isBusy, () => _isProcessingBranchOffice);
        }

        public override Task OnViewDisappearingAsync()
        {
            // Pairs with the subscription in OnViewAppearingAsync so repeated appearances do not
            // stack handlers.
            CustomerHelper.BranchOfficeChanged -= CustomerHelper_BranchOfficeChanged;
            return base.OnViewDisappearingAsync();
        }

        /// <summary>
        /// Branches are tried in order and the first match wins: sub-options, an "http" link
        /// (prefix checked case-insensitively), the monitoring-service inbox flag, a modal view,
        /// and otherwise a regular push that carries NavigationOptions.
        /// </summary>
        private async Task NavigateToOptionView(AccountOption accountOption)
        {
            await ExcecuteFuncAsync(async () =>
            {
                // Set before every branch, so the sub-options view and regular views receive the
                // selected option through NavigationOptions.
                NavigationOptions.AccountOption = accountOption;

                if (accountOption.HasSubOptions)
                {
                    await _navigationService.NavigateToAsync(ViewNames.AccountSubOptionsView, new NavigationParameters { { Variables.NavigationOptions, NavigationOptions } });
                    return;
                }

                if (!accountOption.NavigateToViewName.IsNullOrEmpty() && accountOption.NavigateToViewName.ToLower().StartsWith("http"))
                {
                    await WebNavigationHelper.NavigateToAsync((string.Format(accountOption.NavigateToViewName)));
                    return;
                }

                if (accountOption.NavigateToClevertapService)
                {
                    // On Android the monitoring service opens its inbox directly; no page is
                    // pushed.
                    if (DeviceInfo.Platform.Equals(DevicePlatform.Android))
                    {
                        _applicationMonitoringService.ShowInbox();
                        return;
                    }

                    if (DeviceInfo.Platform.Equals(DevicePlatform.iOS))
                    {
                        // On iOS the page is pushed and popped again after 100 ms, which leaves
                        // the user back on this view; on other platforms the flag has no effect
                        // and navigation continues to the modal or regular branch.
                        await _navigationService.NavigateToAsync(ViewNames.ClevertapPageView);
                        await Task.Delay(TimeSpan.FromMilliseconds(100));
                        await _navigationService.PopAsync();
                        return;
                    }
                }

                if (accountOption.IsModal)
                {
                    await _navigationService.NavigateToModalAsync(accountOption.NavigateToViewName);
                    return;
                }

                await _navigationService.NavigateToAsync(accountOption.NavigateToViewName, new NavigationParameters { { Variables.NavigationOptions, NavigationOptions } });
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        private async Task LogOff()
        {
            // Signing out happens only when the user accepts the confirmation; a failure shows a
            // connectivity message instead of propagating.
            await _deviceCommunicatorService.PopupAlertAsync(Title, "Quieres cerrar sesión?", "Aceptar", "Cancelar", AlertType.ConfirmationQuestion, async () =>
            {
                await ExcecuteFuncAsync(async () =>
                {
                    await LogOffAsync(false);
                }, ex => _deviceCommunicatorService.PopupAlertAsync(Title, "Ups, ocurrio un error cerrando la sesión, verifica que el dispositivo este conectado a internet."));
            });
        }

        /// <summary>
        /// Event handler, so it is async void; it does nothing for a signed-out user.
        /// </summary>
        private async void CustomerHelper_BranchOfficeChanged(BranchOfficeChangedArgs branchOfficeChangedArgs)
        {
            if (!IsUserAuthenticated)
            {
                return;
            }

            await ExcecuteFuncAsync(async () =>
            {
                UserDialogs.Instance.ShowLoading("Un momento, estamos actualizando tu tienda.");
                // Resyncs the cached customer for the new office while a loading dialog is shown;
                // on failure the dialog is hidden before the returned message is shown.
                SyncCustomerResponse customerResponse = await _customerCacheService.Sync(branchOfficeChangedArgs.BranchOffice.Id);

                if (!customerResponse.Success)
                {
                    UserDialogs.Instance.HideHud();
                    await _deviceCommunicatorService.PopupAlertAsync("Cuenta", customerResponse.Message);
                    return;
                }

                // The source is Variables.AccountView only for changes made through
                // SetSelectedBranchOfficeAsync; those set the customer's first cached address as
                // current, or null if the resynced customer has no addresses.
                if (branchOfficeChangedArgs.Source.Equals(Variables.AccountView))
                {
                    await CustomerHelper.SetAddressAsync(_customerCacheService.Get()?.Addresses?.FirstOrDefault(), string.Empty);
                }
            }, ex => { UserDialogs.Instance.HideHud(); _deviceCommunicatorService.PopupAlertAsync("Cuenta", "Algo fallo al momento de procesar la solicitud, por favor intentalo nuevamente."); }, () => UserDialogs.Instance.HideHud());
        }

        private void GetChatIcon()
        {
            SettingsDTO chatIconFromSettings = _settingsCacheService.GetChatIcon();
            ChatIcon = chatIconFromSettings?.Value;

            OnPropertyChanged(nameof(ChatIcon));
        }

        private async void ExecuteCellphoneCommandAsync()
        {
            await ExcecuteFuncAsync(async () =>
            {
                // The request is sent with an empty SettingsRequestDTO.
                Response<SettingsResponseDTO>
                    response = await _settingsPublicService.GetContactSupportMobileNumberAsync(new SettingsRequestDTO());

                // An invalid response shows the payload message to the user; a valid one opens the
                // phone dialer with the number held in the payload entity value.
                if (!response.IsValidResponse())
                {
                    await _deviceCommunicatorService.PopupAlertAsync("Cuenta",
                        response.Data.Payload.Message);
                    return;
                }

                PhoneDialer.Open(response.Data.Payload.Entity.Value);
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// Applies a branch-office description chosen in the UI or found on appearance; a null or
        /// empty description is ignored.
        /// </summary>
        public async Task SetSelectedBranchOfficeAsync(string selectedBranchOffice)
        {
            try
            {
                if (selectedBranchOffice.IsNullOrEmpty())
                {
                    return;
                }

                // The first selection is applied directly, with no confirmation.
                if (SelectedBranchOffice.IsNullOrEmpty())
                {
                    SelectedBranchOffice = selectedBranchOffice;
                    await CustomerHelper.SetBranchOfficeAsync(selectedBranchOffice, Variables.AccountView);
                    return;
                }

                BranchOffice branchOffice = await CustomerHelper.GetBranchOfficeAsync();

                // True when the description equals neither the current office's alternative name
                // nor its display name, meaning the user picked a different office.
                bool currentBranchOfficeNameIsExactDescription = branchOffice.AlternativeName != selectedBranchOffice && branchOffice.DisplayName != selectedBranchOffice;

                if (currentBranchOfficeNameIsExactDescription)
                {
                    StartupViewEnum startupViewSetting = AppSettingsHelper.StartupViewSetting;
                    // The default startup-view setting gets the shorter warning; any other setting
                    // also says the cart will be cleared.
                    string message = startupViewSetting.Equals(default(StartupViewEnum)) ? "Vas a cambiar de sitio y esto recarga la tienda. Deseas continuar?" : "Vas a cambiar de sitio, esto recarga la tienda y limpia tu carrito. Deseas continuar?";

                    await _deviceCommunicatorService.PopupAlertAsync("Cuenta",message, "Aceptar", "Cancelar", AlertType.ConfirmationQuestion, async () =>
                    {
                        SelectedBranchOffice = selectedBranchOffice;
                        await CustomerHelper.SetBranchOfficeAsync(selectedBranchOffice, Variables.AccountView);
                    }, async () =>
                    {
                        // On cancel the selection is reset to the current office's description so
                        // the picker does not keep the rejected choice.
                        string branchOffice = await CustomerHelper.GetBranchOfficeDescriptionAsync();
                        SelectedBranchOffice = branchOffice;
                    });
                    return;
                }

                // The description names the current office, so it is reapplied without a prompt.
                SelectedBranchOffice = selectedBranchOffice;
                await CustomerHelper.SetBranchOfficeAsync(selectedBranchOffice, Variables.AccountView);
            }
            catch (Exception)
            {
            }
        }

        public AccountOptionCollection Options
        {
            get => _options;
            set => SetProperty(ref _options, value);
        }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public string ImageBaseUrl
        {
            get => _imageBaseUrl;
            set => SetProperty(ref _imageBaseUrl, value);
        }

        public string ImageUrl
        {
            get => _imageUrl;
            set => SetProperty(ref _imageUrl, value);
        }

        /// <summary>
        /// Read from app settings on every access; nothing is stored in this view model.
        /// </summary>
        public string ErrorAccountImageUrl => AppSettingsHelper.ErrorAccountImageUrl;

        public string SelectedBranchOffice
        {
            get => _selectedBranchOffice;
            set => SetProperty(ref _selectedBranchOffice, value);
        }

        public string ChatIcon
        {
            get => _chatIcon;
            set => SetProperty(ref _chatIcon, value);
        }
    }
}
