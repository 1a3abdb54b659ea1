/*
 * Keeps in memory the remote settings the app reads often: the chat icon, the marking text length
 * and image size, the flag for knowledge-library buttons, the feature flags, the culture, the UI
 * labels, the initial page and the splash screen data. Sync fills most of them with a fixed series
 * of awaited calls. The initial page and the splash data are loaded separately by
 * SyncInitialPageAsync and SyncSplashInformationAsync, because they need a customer address id.
 * Each getter only returns what the last successful load stored, and when a call is invalid the
 * value already held stays in place, whether it came from an earlier load or is still the starting
 * default. All service dependencies are resolved from DependencyLocator when the object is
 * constructed.
 */
namespace TalvoDex.Mobile.Services;

using Evmeria.Core.Api;
using Evmeria.Core.Configuration;
using Evmeria.Core.Configuration.Settings;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.IoC;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using Services.Extensions;

/// <summary>
/// Registered as a singleton, so every consumer reads and refreshes the same set of cached fields.
/// </summary>
[RegisterDependency(Lifespan.Singleton)]
public class RemoteSettingsCacheService : IRemoteSettingsCacheService
{
    private readonly ISettingsPublicService _settingsPublicService;
    private readonly IFunctionalitiesService _functionalitiesService;

    private readonly IGlobalizationService _globalizationService;
    private readonly ITreeZoneByBusinessUnitManagerService _treeZoneByBusinessUnitManagerService;
    private readonly IScreenMessageManagerService _screenMessageManagerService;
    /// <summary>
    /// Starts as the culture configured locally, so CultureSetting has a value before any remote
    /// culture has been loaded.
    /// </summary>
    private CultureSetting _cultureSetting = ConfigurationManager.Globalization.ActiveCulture;

    public RemoteSettingsCacheService() {
        _settingsPublicService = DependencyLocator.GetInstance<ISettingsPublicService>();
        _functionalitiesService = DependencyLocator.GetInstance<IFunctionalitiesService>();
        _globalizationService = DependencyLocator.GetInstance<IGlobalizationService>();
        _treeZoneByBusinessUnitManagerService = DependencyLocator.GetInstance<ITreeZoneByBusinessUnitManagerService>();
        _screenMessageManagerService = DependencyLocator.GetInstance<IScreenMessageManagerService>();
    }

    /// <summary>
    /// The calls run strictly in sequence. They are the four settings requests, then the feature
    /// flags, then the culture, then the UI labels. A failed settings request only skips saving
    /// that setting and does not stop the rest.
    /// </summary>
    public async Task Sync()
    {
        var chatResponse = await _settingsPublicService.GetChatIconKeyAsync(new SettingsRequestDTO());
        // The chat icon is replaced only when the response is valid and carries an entity, so
        // GetChatIcon keeps its fallback otherwise.
        if (chatResponse.IsValidResponse() && chatResponse.Data.Payload.Entity is not null)
            SaveChatIcon(chatResponse.Data.Payload.Entity);

        var markingTextLenghtResponse = await _settingsPublicService.GetMarkingTextLengthAsync(new MarkingSettingRequestDTO());
        // The length is stored as the raw string from the payload, and parsing it is left to
        // whoever reads GetMarkingMessageLength.
        if (markingTextLenghtResponse.IsValidResponse())
            SaveMarkingMessageLength(markingTextLenghtResponse.Data.Payload.Value);

        var markingImageSizeResponse = await _settingsPublicService.GetMarkingImageSizeAsync(new MarkingSettingRequestDTO());
        if (markingImageSizeResponse.IsValidResponse())
            SaveMarkingImageSize(markingImageSizeResponse.Data.Payload.Value);

        var controlsForContentBySupplier = await _settingsPublicService.ShowControlsForContentBySupplierAsync(new SettingsRequestDTO());
        // Here the entity is stored without a null check. A null entity makes
        // GetShowButtonsForKnowledgeLibrary return false.
        if (controlsForContentBySupplier.IsValidResponse())
            SaveShowButtonsForKnowledgeLibrary(controlsForContentBySupplier.Data.Payload.Entity);

        await SyncFeaturesFlag();
        await GetCultureConfigurarionAsync();
        await SyncUILabelsAsync();
    }

    private void SaveChatIcon(SettingsDTO setting)
    {
        _chatIconSetting = setting;
    }

    private void SaveMarkingMessageLength(string value)
    {
        _markingTextLength = value;
    }

    private void SaveMarkingImageSize(string value)
    {
        _markingImageSize = value;
    }

    private void SaveShowButtonsForKnowledgeLibrary(SettingsDTO setting)
    {
        _showButtonsForKnowledgeLibrary = setting;
    }

    private SettingsDTO _chatIconSetting;

    /// <summary>
    /// Before any valid chat icon response has been stored, a new SettingsDTO with Value "chat.png"
    /// is returned on every call.
    /// </summary>
    public SettingsDTO GetChatIcon()
    {
        if (_chatIconSetting is not null)
            return _chatIconSetting;

        return new SettingsDTO
        {
            Value = "chat.png"
        };
    }

    private string _markingTextLength;

    /// <summary>
    /// Returns null until Sync has stored a value from a valid response. The same holds for
    /// GetMarkingImageSize.
    /// </summary>
    public string GetMarkingMessageLength()
    {
        return _markingTextLength;
    }

    private string _markingImageSize;

    public string GetMarkingImageSize()
    {
        return _markingImageSize;
    }

    private SettingsDTO _showButtonsForKnowledgeLibrary;

    /// <summary>
    /// bool.TryParse ignores case and surrounding whitespace. So "True" or " true " give true, and
    /// "yes", "1" or a null Value leave buttons false.
    /// </summary>
    public bool GetShowButtonsForKnowledgeLibrary()
    {
        if (_showButtonsForKnowledgeLibrary is null)
        {
            return false;
        }
        bool.TryParse(_showButtonsForKnowledgeLibrary.Value, out var buttons);
        return buttons;
    }

    #region Features Flag

    /// <summary>
    /// Every flag is false until SyncFeaturesFlag completes a successful load.
    /// </summary>
    private bool _jallenoButton;
    private bool _viewSellerInformation;
    private bool _deliveryInBar;
    private bool _siteSelectionView;
    private bool _signUpButton;
    private bool _addressEditButton;
    private bool _addressNewButton;
    private bool _deliverySiteControl;
    private bool _payYourBills;
    private bool _deleteAccount;
    private bool _promotionalCode;
    private bool _creditCards;
    private bool _appInbox;
    private bool _myProducts;
    private bool _manufacturerModule;
    private bool _payMyBillsMyAccount;
    private bool _externalOrders;
    private bool _filterManufacturerModule;
    private bool _filterBrandModule;
    private bool _updateCustomerDataModule;
    private bool _stockLabel;
    private bool _shoppingCartCache;
    private bool _bannerInStoreSectionModule;
    private bool _bannerInFavoritesSectionModule;
    private bool _bannerInManufacturerSectionModule;
    private bool _showDepartmentNameModule;
    private bool _viewPriceAndButtonInBannerModule;
    private bool _promotionalCodeExpirableModule;

    public async Task SyncFeaturesFlag()
    {
        // When the platform functionality load reports false, the method returns early and every
        // flag keeps its previous value. The getters below are only read after a successful load.
        if (!await _functionalitiesService.GetAllPlatformFunctionalityAsync()) return;

        _viewSellerInformation = _functionalitiesService.GetEnableSalesAdvisor();
        _jallenoButton = _functionalitiesService.GetJallenoButton();
        _deliveryInBar = _functionalitiesService.GetDeliveryInBar();
        _siteSelectionView = _functionalitiesService.GetSiteSelectionView();
        _signUpButton = _functionalitiesService.GetSignUpButton();
        _addressEditButton = _functionalitiesService.GetAddressEditButton();
        _addressNewButton = _functionalitiesService.GetAddressNewButton();
        _deliverySiteControl = _functionalitiesService.GetDeliverySiteControl();
        _payYourBills = _functionalitiesService.GetPayYourBills();
        _deleteAccount = _functionalitiesService.GetDeleteAccount();
        _promotionalCode = _functionalitiesService.GetPromotionalCode();
        _creditCards = _functionalitiesService.GetEnableCreditCards();
        _appInbox = _functionalitiesService.EnableInbox();
        _myProducts = _functionalitiesService.GetEnableMyProducts();
        _payMyBillsMyAccount = _functionalitiesService.GetPayMyBillsMyAccount();
        _manufacturerModule = _functionalitiesService.GetManufacturerModule();
        _externalOrders = _functionalitiesService.GetExternalOrders();
        _filterManufacturerModule = _functionalitiesService.GetEnableFilterManufacturerModule();
        _filterBrandModule = _functionalitiesService.GetEnableFilterBrandModule();
        _updateCustomerDataModule = _functionalitiesService.GetUpdateCustomerDataModule();
        _stockLabel = _functionalitiesService.EnableStock();
        _shoppingCartCache = _functionalitiesService.EnableShoppingCartCache();
        _bannerInStoreSectionModule = _functionalitiesService.GetEnableBannerInStoreSectionModule();
        _bannerInFavoritesSectionModule = _functionalitiesService.GetEnableBannerInFavoritesSectionModule();
        _bannerInManufacturerSectionModule = _functionalitiesService.GetEnableBannerInManufacturerSectionModule();
        _showDepartmentNameModule = _functionalitiesService.GetEnableShowDepartmentNameModule();
        _viewPriceAndButtonInBannerModule = _functionalitiesService.GetViewPriceAndButtonInBannerModule();
        _promotionalCodeExpirableModule = _functionalitiesService.GetPromotionalCodeExpirableModule();
    }

    /// <summary>
    /// These properties only return the cached fields and never call the functionalities service,
    /// so their values change only when SyncFeaturesFlag runs again.
    /// </summary>
    public bool ViewSellerInformation => _viewSellerInformation;

    public bool JallenoButton => _jallenoButton;

    public bool DeliveryInBar => _deliveryInBar;

    public bool SiteSelectionView => _siteSelectionView;

    public bool SignUpButton => _signUpButton;

    public bool AddressEditButton => _addressEditButton;

    public bool AddressNewButton => _addressNewButton;

    public bool DeliverySiteControl => _deliverySiteControl;

    public bool PayYourBills => _payYourBills;

    public bool DeleteAccount => _deleteAccount;

    public bool PromotionalCode => _promotionalCode;

    public bool CreditCards => _creditCards;

    public bool AppInbox => _appInbox;

    public bool MyProducts => _myProducts;

    public bool ManufacturerModule => _manufacturerModule;

    public bool PayMyBillsMyAccount => _payMyBillsMyAccount;

    public bool ExternalOrders => _externalOrders;

    public bool FilterManufacturerModule => _filterManufacturerModule;

    public bool FilterBrandModule => _filterBrandModule;

    public bool UpdateCustomerDataModule => _updateCustomerDataModule;

    public bool StockLabel => _stockLabel;

    public bool ShoppingCartCache => _shoppingCartCache;

    public bool BannerInStoreSectionModule => _bannerInStoreSectionModule;

    public bool BannerInFavoritesSectionModule => _bannerInFavoritesSectionModule;

    public bool BannerInManufacturerSectionModule => _bannerInManufacturerSectionModule;

    public bool ShowDepartmentNameModule => _showDepartmentNameModule;

    public bool ViewPriceAndButtonInBannerModule => _viewPriceAndButtonInBannerModule;

    public bool PromotionalCodeExpirableModule => _promotionalCodeExpirableModule;

    #endregion

    #region Culture Configuration

    /// <summary>
    /// The cached culture is replaced only when the response, its Data and CultureSettings are all
    /// non-null. Otherwise the locally configured or previously loaded culture stays.
    /// </summary>
    private async Task GetCultureConfigurarionAsync()
    {
        var cultureResponse = await _globalizationService.GetCultureSettingsAsync(new CultureSettingsRequest());
        if (cultureResponse is not null && cultureResponse.Data is not null && cultureResponse.Data.CultureSettings is not null)
        {
            _cultureSetting = cultureResponse.Data.CultureSettings;
        }
    }

    public CultureSetting CultureSetting => _cultureSetting;

    #endregion

    #region UI Labels

    private string _signUpToSeeThePrice;
    private string _signUpAtProductButton;
    private string _signInUserPlaceholder;
    private string _rememberPasswordUserPlaceholder;

    private string _initialPage;

    /// <summary>
    /// The labels are only touched when the collection is present and not empty. In that case each
    /// one is looked up by an exact, case-sensitive key, and a key missing from the collection sets
    /// that label back to null.
    /// </summary>
    public async Task SyncUILabelsAsync()
    {
        var uILabelsResponse = await _settingsPublicService.GetUILabelsAsync(new UIStoreSettingRequestDTO());
        if (uILabelsResponse.IsValidResponse() && uILabelsResponse.Data.Payload.EntityCollection is not null && uILabelsResponse.Data.Payload.EntityCollection.Count > 0)
        {

            _signUpToSeeThePrice = uILabelsResponse.Data.Payload.EntityCollection.FirstOrDefault(x => x.Key.Equals("Label_SignUpToSeeThePrice"))?.Value;
            _signUpAtProductButton = uILabelsResponse.Data.Payload.EntityCollection.FirstOrDefault(x => x.Key.Equals("Label_SignUpAtProductButton"))?.Value;
            _signInUserPlaceholder = uILabelsResponse.Data.Payload.EntityCollection.FirstOrDefault(x => x.Key.Equals("Label_SignInUserPlaceHolder"))?.Value;
            _rememberPasswordUserPlaceholder = uILabelsResponse.Data.Payload.EntityCollection.FirstOrDefault(x => x.Key.Equals("Label_RememberPasswordUserPlaceholder"))?.Value;
        }
    }

    public string LabelSignUpToSeeThePrice => _signUpToSeeThePrice;

    public string LabelSignUpAtProductButton => _signUpAtProductButton;

    public string SignInUserPlaceholderLabel => _signInUserPlaceholder;

    public string LabelRememberPasswordUser => _rememberPasswordUserPlaceholder;

    /// <summary>
    /// Must be called with a customer address id, separately from Sync. A valid response stores the
    /// zone reference code of the returned navigation zone as InitialPage, and an invalid one keeps
    /// the previous value.
    /// </summary>
    public async Task SyncInitialPageAsync(Guid addressId)
    {
        var navigationZoneByCustomerAddressCacheResponse =
            await _treeZoneByBusinessUnitManagerService.GetNavigationZoneByCustomerAddressIdAsync(
                new TreeZoneByCustomerAddressRequestDTO
                {
                    CustomerAddressId = addressId
                });

        if (navigationZoneByCustomerAddressCacheResponse.IsValidResponse())
        {
            _initialPage = navigationZoneByCustomerAddressCacheResponse.Data.Payload.Entity.ZoneReferenceCode;
        }
    }

    /// <summary>
    /// Null until SyncInitialPageAsync has succeeded once.
    /// </summary>
    public string InitialPage => _initialPage;

    #endregion

    #region SplashUI

    private ScreenMessageFullInformationDTO _splashInformation;

    /// <summary>
    /// A valid response replaces the cached splash data for the given address. An invalid one
    /// leaves SplashInformation as it was, which is null if nothing has loaded yet.
    /// </summary>
    public async Task SyncSplashInformationAsync(Guid addressId)
    {
        var splashInformationResponse = await _screenMessageManagerService.GetFullInformationAsync(
                                                                                                   new ScreenMessageFullInformationRequestDTO
                                                                                                   {
                                                                                                       CustomerAddressId = addressId
                                                                                                   });

        if (splashInformationResponse.IsValidResponse())
        {
            var response = splashInformationResponse.Data.Payload.Entity;
            _splashInformation = response;
        }
    }

    public ScreenMessageFullInformationDTO SplashInformation => _splashInformation;

    #endregion
}

/// <summary>
/// Has no fields or members other than a constructor that does nothing.
/// </summary>
public class PlatformClass1
{
    public PlatformClass1()
    {
    }
}
