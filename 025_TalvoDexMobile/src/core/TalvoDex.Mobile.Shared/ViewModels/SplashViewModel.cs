/*
 * Runs the launch screen and picks the first page to show. It first restores the splash look saved
 * in preferences. If the device is offline it goes straight to the connectivity view. Otherwise it
 * reads the sign-in state and runs six syncs at once (splash content, initial page, remote
 * settings, customer and account, client messages, app version), then loads the cart cache. The
 * destination is kept in _navigateTo: the startup setting sets it first, and the offline check or
 * the account sync can overwrite it. A version check that asks for a message sends the user to the
 * update view, which is handed that destination. The splash background image is downloaded in a
 * background task and stored in app data.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Enums;
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using Evmeria.Mobile.Core.Helpers;
using Evmeria.Mobile.Core.Interfaces;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Services.TaskQueue;
using TalvoDex.Mobile.Shared.Resources;
using System.Net;
using System.Net.Http;

namespace TalvoDex.Mobile.Shared.ViewModels;

internal class SplashViewModel : MobileViewModelBase
{
    /// <summary>
    /// Preference key holding the splash look as JSON; writing string.Empty clears it, so the next
    /// launch starts with no cached background.
    /// </summary>
    const string _SPLASHINFORMATION = "SPLASHINFORMATION";

    private readonly ISecurityService _securityService;
    private readonly ICustomerCacheService _customerCacheService;
    private readonly IClientMessageCacheService _clientMessageCacheService;
    private readonly IRemoteSettingsCacheService _settingsCacheService;
    private readonly IAccountCacheService _accountCacheService;
    private readonly IShoppingCartService _shoppingCartService;
    private readonly IShoppingCartCacheService _shoppingCartCacheService;
    private readonly IAppVersionManagerService _appVersionManagerService;
    private readonly IDeviceInformationService _deviceInformationService;
    private readonly ISettingsPublicService _settingsPublicService;

    private string _greetingMessage;
    private string _additionalText;
    private string _greetingsTextColor;
    private string _additionalTextColor;
    private bool _onlyDisplayImage;
    private MediaSourceUI _mediaSource = new();
    private SplashInformationUI _splashInformationUI = new();
    /// <summary>
    /// Read once when the view model is built; only Store maps to the non-B2B startup view, and
    /// StoreB2B or any other value maps to the B2B one.
    /// </summary>
    private readonly StartupViewEnum StartupView = AppSettingsHelper.StartupViewSetting;
    private bool _isAuthenticated;
    private string _navigateTo;
    private AppVersionValidationDTO?  _appVersionValidation;
    private string _footerMaskColor;
    private double _footerMaskOpacity;

    public SplashViewModel(ISecurityService securityService,
                            ICustomerCacheService customerCacheService,
                            IClientMessageCacheService clientMessageCacheService,
                            IRemoteSettingsCacheService settingsCacheService,
                            IAccountCacheService accountCacheService,
                            IShoppingCartService shoppingCartService,
                            IShoppingCartCacheService shoppingCartCacheService,
                            IAppVersionManagerService appVersionManagerService,
                            IDeviceInformationService deviceInformationService,
                            ISettingsPublicService settingsPublicService)
    {
        _securityService = securityService;
        _customerCacheService = customerCacheService;
        _clientMessageCacheService = clientMessageCacheService;
        _settingsCacheService = settingsCacheService;
        _accountCacheService = accountCacheService;
        _shoppingCartService = shoppingCartService;
        _shoppingCartCacheService = shoppingCartCacheService;
        _appVersionManagerService = appVersionManagerService;
        _deviceInformationService = deviceInformationService;
        _settingsPublicService = settingsPublicService;
        // Default destination, kept unless the connectivity check or the account sync replaces it;
        // for example StartupViewEnum.Store leaves it as StartupWithoutSignInView.
        _navigateTo = StartupView switch
        {
            StartupViewEnum.Store => ViewNames.StartupWithoutSignInView,
            StartupViewEnum.StoreB2B => ViewNames.StartupWithoutSignInB2BView,
            _ => ViewNames.StartupWithoutSignInB2BView,
        };
    }

    public string GreetingMessage { get => _greetingMessage; set => SetProperty(ref _greetingMessage, value); }
    public string AdditionalText { get => _additionalText; set => SetProperty(ref _additionalText, value); }
    public MediaSourceUI MediaSource { get => _mediaSource; set => SetProperty(ref _mediaSource, value); }
    public string GreetingsTextColor { get => _greetingsTextColor; set => SetProperty(ref _greetingsTextColor, value); }
    public string AdditionalTextColor { get => _additionalTextColor; set => SetProperty(ref _additionalTextColor, value); }

    public bool OnlyDisplayImage
    {
        get => _onlyDisplayImage;
        set => SetProperty(ref _onlyDisplayImage, value);
    }

    public string FooterMaskColor { get => _footerMaskColor; set => SetProperty(ref _footerMaskColor, value); }

    public double FooterMaskOpacity { get => _footerMaskOpacity; set => SetProperty(ref _footerMaskOpacity, value); }

    /// <summary>
    /// Runs the whole init-and-navigate sequence each time the view appears.
    /// </summary>
    public override async Task OnViewAppearingAsync()
    {
        await base.OnViewAppearingAsync();
        await InitAsync();
    }

    private async Task InitAsync()
    {
        var parameters = new NavigationParameters();

        // Exceptions inside the body are sent to App Center Crashes and swallowed, so the
        // navigation below still runs with whatever _navigateTo holds by then.
        await ExcecuteFuncAsync(async () =>
        {
            // The cached look is applied before any network call, so the last known background and
            // footer mask show while the syncs run.
            string currentSplashInformation = Preferences.Get(_SPLASHINFORMATION, string.Empty);
            if (currentSplashInformation.IsNotNullOrEmpty())
            {
                _splashInformationUI = currentSplashInformation.FromJSON<SplashInformationUI>();
                if (_splashInformationUI is not null)
                {
                    MediaSource = MediaSourceHelper.GetMediaSourceFromLocalPath(_splashInformationUI.BackgroundSourcePath);
                    FooterMaskOpacity = _splashInformationUI.FooterMaskOpacity;
                    FooterMaskColor = _splashInformationUI.FooterMaskColor;
                }
            }

            // With no network the body returns before any sync, so _appVersionValidation stays
            // null and the root page becomes the connectivity view.
            if (Connectivity.NetworkAccess == NetworkAccess.None)
            {
                _navigateTo = ViewNames.ConnectivityView;
                return;
            }

            // Must be set before Task.WhenAll, because three of the parallel tasks branch on this
            // flag.
            _isAuthenticated = await _securityService.IsAuthenticatedAsync();

            // These tasks run concurrently and share fields: SyncCustomerAndAccountAsync writes
            // _navigateTo and ValidateUpdateVersion writes _appVersionValidation. If any task
            // throws, WhenAll faults and the cart load below is skipped.
            await Task.WhenAll(ProcessSplashInformationAsync(),
                                SyncInitialPageAsync(),
                                SyncSettingsCacheAsync(),
                               SyncCustomerAndAccountAsync(),
                               ClientMessageSyncAsync(),
                               ValidateUpdateVersion());

            await LoadCacheCartAsync();
        },
        ex => { Crashes.TrackError(ex, new Dictionary<string, string> { { nameof(SplashViewModel), nameof(InitAsync) } }); }
        );

        // The normal destination is used when there is no validation result or ShowMessage is
        // false; otherwise the update view gets both the validation data and the intended
        // destination.
        if (_appVersionValidation is null || _appVersionValidation.ShowMessage.Equals(false))
        {
            _navigationService.SetRootPage(_navigateTo, true, false, parameters);
        }
        else
        {
            _navigationService.SetRootPage(ViewNames.UpdateAppVersionView,
                true,
                false,
                new NavigationParameters
                {
                    { Variables.AppVersionValidation,  _appVersionValidation },

                    { Variables.NavigateTo, _navigateTo },
                });
        }    
    }

    private async Task SyncSettingsCacheAsync()
    {
        await _settingsCacheService.Sync();
    }

    private async Task ClientMessageSyncAsync()
    {
        if (_isAuthenticated)
        {
            await _clientMessageCacheService.Sync();
        }
    }

    /// <summary>
    /// Signed-in path, in order: the customer fetch fails → log off and keep the default view;
    /// Blocked or Inactive → log off; Pending → password-change verification; 2FA required and not
    /// already validated → consulting-user verification; otherwise MainView. A guest only gets a
    /// destination when a deep link is queued and a default branch office is found.
    /// </summary>
    private async Task SyncCustomerAndAccountAsync()
    {
        if (_isAuthenticated)
        {
            await _securityService.RefreshAccountAsync();

            var branchOfficeDeliveryHome = await CustomerHelper.GetBranchOfficeAsync();

            // The customer is looked up by the Id of the branch office CustomerHelper returns.
            var customerResponse = await _customerCacheService.GetAsync(branchOfficeDeliveryHome.Id);
            if (!customerResponse.Success)
            {
                await _securityService.LogOffAsync();
                return;
            }

            _customerCacheService.Save(customerResponse.CustomerActiveInformation);
            await _clientMessageCacheService.Sync();

            // Uses the customer saved just above, so the address sync sees the fresh customer
            // data.
            await CustomerHelper.SyncAddressAsync(customerResponse.CustomerActiveInformation);

            var account = await _securityService.GetAccountAsync();
            if (account.User.Status == UserStatusType.Blocked || account.User.Status == UserStatusType.Inactive)
            {
                await _securityService.LogOffAsync();
                return;
            }

            if (account.User.Status == UserStatusType.Pending)
            {
                _navigateTo = ViewNames.VerifyAccountChangePasswordView;
                return;
            }

            // Restrictions come from the refreshed account and are cached here before the 2FA
            // check reads them.
            AccountRestrictions restrictions = _accountCacheService.SaveAccountRestrictions(account);

            if (restrictions.Requires2FA)
            {
                // The check is skipped only when the stored validation is for this user and is
                // marked validated. Example: account user 7 with stored UserId 7 and Validated
                // true goes to MainView. Stored UserId 9, or Validated false, goes to the
                // verification view.
                var isValidate = true;

                var consultingUserValidate = CustomerHelper.GetConsultingUserValidate();

                if (consultingUserValidate is not null)
                {
                    if (account.User.Id.Equals(consultingUserValidate.UserId) && consultingUserValidate.Validated)
                    {
                        isValidate = false;
                    }
                }

                if (isValidate)
                {
                    _navigateTo = ViewNames.VerifyAccountConsultingUserTypeView;
                    return;
                }
            }

            _navigateTo = ViewNames.MainView;
        }
        else
        {
            // A guest with a pending deep link is taken straight into the store instead of the
            // startup view.
            if (DeepLinkTaskQueue.Instance.HasTasks)
            {
                var result = await SetDefaultBranchOfficeAsync();
                if (result)
                {
                    _navigateTo = ViewNames.MainView;
                }
            }
        }
    }

    private async Task LoadCacheCartAsync()
    {
        if (_isAuthenticated)
        {
            await _shoppingCartCacheService.LoadShoppingCartCacheAsync();
        }
    }

    /// <summary>
    /// The initial page is synced for the address Id held in preferences.
    /// </summary>
    private async Task SyncInitialPageAsync()
    {
        var address = await CustomerHelper.GetAddressFromPreferencesAsync();
        await _settingsCacheService.SyncInitialPageAsync(address.Id);
    }

    private async Task ProcessSplashInformationAsync()
    {
        // Captured before any await, because SaveSplashBackgroundImage later overwrites
        // BackgroundSourcePath on the same shared object.
        var currentBackgroundSourcePath = _splashInformationUI.BackgroundSourcePath;

        var address = await CustomerHelper.GetAddressFromPreferencesAsync();
        await _settingsCacheService.SyncSplashInformationAsync(address.Id);
        var splashInformation = _settingsCacheService.SplashInformation;
        if (splashInformation is not null)
        {
            ValidateSplashBackgroundImage(currentBackgroundSourcePath, splashInformation.ResourceUrl);

            GreetingsTextColor = splashInformation.GreetingsTextColor;
            AdditionalTextColor = splashInformation.AdditionalTextColor;
            OnlyDisplayImage = splashInformation.OnlyDisplayImage;

            GreetingMessage = splashInformation.GreetingMessage.GetUserMessageWithWildcard(string.Empty, Environment.NewLine);
            AdditionalText = splashInformation.AdditionalText.GetUserMessageWithWildcard(string.Empty, Environment.NewLine);
            _splashInformationUI.FooterMaskColor = splashInformation.FooterMaskColor;
            _splashInformationUI.FooterMaskOpacity = splashInformation.FooterMaskOpacity;

            // Saved here with the old background path still in it; the background download saves
            // again with the new path once it finishes.
            Preferences.Set(_SPLASHINFORMATION, _splashInformationUI.ToJSON());
        }
        else
        {
            // When the server returns no splash information, the cached look is cleared and the
            // downloaded image file is deleted.
            if(currentBackgroundSourcePath.IsNotNullOrEmpty())
            {
                Preferences.Set(_SPLASHINFORMATION, string.Empty);
                System.IO.File.Delete(currentBackgroundSourcePath);
            }
        }
    }

    /// <summary>
    /// Started with Task.Run and not awaited, so InitAsync can navigate before the download
    /// finishes. Cases: empty URL → clear the cache; no local file → download; different file name
    /// → download, and delete the old file only if the save worked; same file name → nothing.
    /// Example: a local splash_a.png and a URL ending splash_b.png cause a download.
    /// </summary>
    private void ValidateSplashBackgroundImage(string currentBackgroundSourcePath, string imageUrl)
    {
        Task.Run(async () =>
        {
            if (imageUrl.IsNullOrEmpty())
            {
                if (currentBackgroundSourcePath.IsNotNullOrEmpty())
                {
                    Preferences.Set(_SPLASHINFORMATION, string.Empty);
                    File.Delete(currentBackgroundSourcePath);
                }
                return;
            }
                
            var newImageFileName = Path.GetFileName(imageUrl);
            var currentImageFileName = Path.GetFileName(currentBackgroundSourcePath);

            if (currentBackgroundSourcePath.IsNullOrEmpty())
            {
                await SaveSplashBackgroundImage(imageUrl);
            }
            else if (!newImageFileName.Equals(currentImageFileName))
            {
                var saveSucceeded = await SaveSplashBackgroundImage(imageUrl);
                if (saveSucceeded)
                {
                    File.Delete(currentBackgroundSourcePath);
                }
            }
        });
    }

    /// <summary>
    /// Returns true only when BackgroundSourcePath was updated. A URL ending in .json is stored as
    /// the path without any download. Otherwise the file is fetched and written to app data under
    /// the URL's file name, replacing any file of that name. A non-200 status or any exception
    /// gives false.
    /// </summary>
    private async Task<bool> SaveSplashBackgroundImage(string url)
    {
        try
        {
            if (url.IsNullOrEmpty()) { return false; }

            if (url.ToLower().EndsWith(".json"))
            {
                _splashInformationUI.BackgroundSourcePath = url;
                return true;
            }

            string fileName = Path.GetFileName(url);
            string saveDirectory = FileSystemHelper.AppDataDirectory;
            using HttpClient httpClient = new();
            HttpResponseMessage response = await httpClient.GetAsync(url);
            if (response is not null)
            {
                if (response.StatusCode.Equals(HttpStatusCode.OK))
                {
                    using (Stream stream = await response.Content.ReadAsStreamAsync())
                    {
                        string targetFilePath = Path.Combine(saveDirectory, fileName);
                        using (FileStream outputStream = File.Create(targetFilePath))
                        {
                            await stream.CopyToAsync(outputStream);
                            // The path and the preference are updated only after the whole stream
                            // has been copied to disk.
                            _splashInformationUI.BackgroundSourcePath = targetFilePath;
                            Preferences.Set(_SPLASHINFORMATION, _splashInformationUI.ToJSON());
                            return true;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            return false;

        }
        catch (Exception)
        {
            return false;
        }

    }

    /// <summary>
    /// Clears the location and branch office first, so on a failed response the guest is left with
    /// an empty branch office and false is returned.
    /// </summary>
    private async Task<bool> SetDefaultBranchOfficeAsync()
    {
        CustomerHelper.SetUnregisteredUserLocation(null);
        CustomerHelper.SetBranchOffice(new BranchOffice(), string.Empty);

        var response = await _settingsPublicService.GetBranchOfficeDefaultAsync(new BranchOfficeDefaultRequestDTO());
        if (response.IsValidResponse().Equals(false))
        {
            return false;
        }

        var entity = response.Data.Payload.Entity;

        // On success the default branch office is stored with the NewJourneyWithoutSignIn marker,
        // and the caller then switches to MainView.
        CustomerHelper.SetBranchOffice(new BranchOffice 
        { 
            Id = entity.Id, 
            AlternativeName = entity.AlternativeName, 
            Description = entity.Description, 
            Name = entity.Name, 
        }, 
        Variables.NewJourneyWithoutSignIn);

        return true;
    }

    /// <summary>
    /// The result is stored only for a valid response; otherwise _appVersionValidation stays null
    /// and InitAsync navigates as normal.
    /// </summary>
    private async Task ValidateUpdateVersion()
    {                     
        var deviceInformation = await _deviceInformationService.GetDeviceInformationAsync();
        var request = new AppVersionValidationRequestDTO { DeviceInformation = deviceInformation };
        var response = await _appVersionManagerService.ValidateUserUpdateAsync(request);
        if (response.IsValidResponse())
        {
            _appVersionValidation = response.Data.Payload.Entity;
        }
    }
}
