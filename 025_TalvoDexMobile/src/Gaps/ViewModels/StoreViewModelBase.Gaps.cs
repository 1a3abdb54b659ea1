using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using Evmeria.Core.Patterns;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Shared.Models;
using TalvoDex.Mobile.Mapper;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Entity.Enums;
using Constants = TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Shared.Resources;
using TalvoDex.Mobile.Resources;
using IBranchOfficeService = TalvoDex.Core.FrontOffice.Interfaces.IBranchOfficeService;

namespace TalvoDex.Mobile.Shared.ViewModels;

/// <summary>
/// Gap (missing from the first commit): the members of the store views' base that the shipped store view models
/// override and call through <c>base.</c> (the StoreViewModelBase copies are partial). Only those members.
/// </summary>
internal abstract partial class StoreViewModelBase
{
    protected readonly IShoppingCartService _shoppingCartService;
    protected readonly IFavoriteListModel _favoriteListModel;
    protected readonly IProductCatalogModel _productCatalogModel;
    protected readonly ICustomerAddressService _customerAddressService;
    protected readonly IAccountCacheService _accountCacheService;
    protected readonly IInventoryService _inventoryService;
    protected readonly IGeographicLocationService _geographicLocationService;
    protected readonly IBranchOfficeService _branchOfficeService;
    protected readonly ICustomerNotificationService _customerNotificationService;
    protected readonly IStrategyService _strategyService;
    protected readonly ICouponsService _couponsService;

    private bool _isPopupFilterOpen;
    private bool _isPopupSortOpen;
    private bool _isPopupOpen;
    private bool _isRefreshing;
    private bool _isEmptyCollection;
    private bool _bannerVisible;
    private bool _isProcessingBanners;
    private bool _hasUserMessages;
    private bool _isVisibleInCategory;
    private bool _isVisibleCategoriesFilterSection;
    private bool _isVisibleHigherDiscountPercentage;
    private int _productNameAmountLines;
    private string _categoryName = string.Empty;
    private ProductCardUICollection _productCards = new();
    private ProductsCarouselUICollection _carouselProducts = new();
    private PlatformOptionCollection _categories = new();
    private FilterSectionCollectionDTO _filterSectionCollection = new();
    private ProductStoreCardDTO? _selectedProductCard;

    /// <summary>
    /// The security, monitoring and customer cache services go to the base class; the rest are kept
    /// here. The constructor-built commands exist before any view binds to them.
    /// </summary>
    protected StoreViewModelBase(IShoppingCartService shoppingCartService,
        IFavoriteListModel favoriteListModel,
        IProductCatalogModel productCatalogModel,
        IApplicationMonitoringService applicationMonitoringService,
        ICustomerAddressService customerAddressService,
        ICustomerCacheService customerCacheService,
        ISecurityService securityService,
        IAccountCacheService accountCacheService,
        IInventoryService inventoryService,
        IGeographicLocationService geographicLocationService,
        IBranchOfficeService branchOfficeService,
        ICustomerNotificationService customerNotificationService,
        IStrategyService strategyService,
        ICouponsService couponsService)
        : base(securityService, applicationMonitoringService, customerCacheService)
    {
        _shoppingCartService = shoppingCartService;
        _favoriteListModel = favoriteListModel;
        _productCatalogModel = productCatalogModel;
        _customerAddressService = customerAddressService;
        _accountCacheService = accountCacheService;
        _inventoryService = inventoryService;
        _geographicLocationService = geographicLocationService;
        _branchOfficeService = branchOfficeService;
        _customerNotificationService = customerNotificationService;
        _strategyService = strategyService;
        _couponsService = couponsService;

        ProductTappedCommand = new Command<ProductStoreCardDTO>(async productCard => await ShowProductDetailsAsync(productCard));
        BannerTappedCommand = new Command<BannerPopUpInformationDTO>(async banner => await BannerTappedAsync("Banner", banner));
        SearchProductCommand = new Command(async () => await SearchAllProductsAsync());
        // The cart opens as a modal page, while the other commands push a page.
        NavigateToShoppingCartViewCommand = new Command(async () => await _navigationService.NavigateToModalAsync(ViewNames.ShoppingCartView));
        MyProductsCommand = new Command(async () => await _navigationService.NavigateToAsync(ViewNames.SearchResultsView, new NavigationParameters
        {
            { Constants.Variables.NavigationOptions, NavigationOptions.SetPropery(x => x.SearchType = SearchType.MyProductsWithSearch) }
        }));
    }

    /// <summary>Lists the products that the customer bought (the bag beside the search bar).</summary>
    public ICommand MyProductsCommand { get; }

    /// <summary>Opens the shopping cart (the cart beside the search bar, ShoppingCartControl).</summary>
    public ICommand NavigateToShoppingCartViewCommand { get; }

    private int _totalCount;

    /// <summary>The number of lines in the cart, on the cart's badge.</summary>
    public int TotalCount { get => _totalCount; set => SetProperty(ref _totalCount, value); }

    /// <summary>A store view that appears shows the cart's badge as the cart is now.</summary>
    public override async Task OnViewAppearingAsync()
    {
        await base.OnViewAppearingAsync();
        // The badge counts cart lines, not units: two lines with quantities 3 and 1 show 2.
        TotalCount = (await _shoppingCartService.GetAsync()).Items.Count;
    }

    /// <summary>Opens the detail of a tapped product card.</summary>
    public ICommand ProductTappedCommand { get; }

    /// <summary>A tapped banner of the store's carousel goes where its navigation type says.</summary>
    public ICommand BannerTappedCommand { get; }

    /// <summary>
    /// Only the card's product branch office id is passed to the detail view.
    /// </summary>
    private Task ShowProductDetailsAsync(ProductStoreCardDTO productCard)
        => _navigationService.NavigateToAsync(ViewNames.ProductDetailView, new NavigationParameters
        {
            { Constants.Variables.SelectedProductBranchOfficeId, (Guid?)productCard.ProductStoreInformation.ProductBranchOfficeId },
        });

    /// <summary>Searches the typed text in the whole store, as SearchResultsViewModel does from its other searches.</summary>
    private Task SearchAllProductsAsync()
        => _navigationService.NavigateToAsync(ViewNames.SearchResultsView, new NavigationParameters
        {
            { Constants.Variables.SearchValue, SearchProduct },
            { Constants.Variables.SearchType, SearchType.AllProducts },
            { Constants.Variables.NavigationOptions, NavigationOptions.SetPropery(x => x.SearchType = SearchType.AllProducts) }
        });

    /// <summary>The products shown by the store view.</summary>
    public ProductCardUICollection ProductCards { get => _productCards; set => SetProperty(ref _productCards, value); }

    /// <summary>The products of the store's carousel.</summary>
    public ProductsCarouselUICollection CarouselProducts { get => _carouselProducts; set => SetProperty(ref _carouselProducts, value); }

    /// <summary>The categories (platform options) of the store view.</summary>
    public PlatformOptionCollection Categories { get => _categories; set => SetProperty(ref _categories, value); }

    /// <summary>The messages that the backend sent with the products.</summary>
    public UserMessagesCollection UserMessages { get; set; } = new();

    public bool HasUserMessages { get => _hasUserMessages; set => SetProperty(ref _hasUserMessages, value); }

    /// <summary>The filter and sort of the product search.</summary>
    public ProductQueryFilterAndSortDTO ProductQueryFilterAndSort { get; set; } = new();

    /// <summary>The filter sections that the backend sent with the products.</summary>
    public FilterSectionCollectionDTO FilterSectionCollection { get => _filterSectionCollection; set => SetProperty(ref _filterSectionCollection, value); }

    /// <summary>The filter items of every filter section.</summary>
    protected IEnumerable<FilterItemDTO> FiltersCollection => FilterSectionCollection?.SelectMany(s => s.Items) ?? Enumerable.Empty<FilterItemDTO>();

    private ObservableList<ProductBrandUI> _manufacturers = new();
    private ObservableList<ProductBrandUI> _productBrands = new();
    private ObservableList<ProductBrandUI> _classifications = new();
    private ObservableList<SortStructure> _sortOptions = new();
    private string _selectedSortOptionText = string.Empty;
    private int _totalOptionsSelected;

    /// <summary>The selectable filter options: the filter popup's "Fabricantes", "Marcas" and "Categorias".</summary>
    public ObservableList<ProductBrandUI> Manufacturers { get => _manufacturers; set => SetProperty(ref _manufacturers, value); }
    public ObservableList<ProductBrandUI> ProductBrands { get => _productBrands; set => SetProperty(ref _productBrands, value); }
    public ObservableList<ProductBrandUI> Classifications { get => _classifications; set => SetProperty(ref _classifications, value); }

    /// <summary>How many options of each filter section are checked (the section titles of the filter popup).</summary>
    public int ManufacturersSelected => Manufacturers.Count(x => x.IsSelected);
    /// <summary>
    /// These counts are not stored; each read counts again. GetFilterOptions raises their change
    /// whenever an option's property changes.
    /// </summary>
    public int ProductBrandsSelected => ProductBrands.Count(x => x.IsSelected);
    public int ClassificationsSelected => Classifications.Count(x => x.IsSelected);

    /// <summary>How many filter options apply to the products (the badge of the filter button).</summary>
    public int TotalOptionsSelected { get => _totalOptionsSelected; set => SetProperty(ref _totalOptionsSelected, value); }

    /// <summary>The options of the sort popup.</summary>
    public ObservableList<SortStructure> SortOptions { get => _sortOptions; set => SetProperty(ref _sortOptions, value); }

    /// <summary>The sort option that applies to the products; null when none is selected.</summary>
    public SortStructure? EffectiveSelectedSortOption { get; set; }

    /// <summary>The text of the sort option that applies, beside the sort button; empty when none.</summary>
    public string SelectedSortOptionText { get => _selectedSortOptionText; set => SetProperty(ref _selectedSortOptionText, value); }

    /// <summary>The buttons and popups of the sort and filter control (SortAndFilterProductsControl).</summary>
    private ICommand? _showFilterProductsCommand, _filterProductsCommand, _closePopupFilterCommand, _clearFilterOptionsCommand,
        _showSortProductsCommand, _clearSortOptionsCommand, _closePopupSortCommand;
    /// <summary>
    /// Each command is created on first read and then reused. The bool that FilterProducts returns
    /// is dropped here, so a reload has to happen inside an override.
    /// </summary>
    public ICommand ShowFilterProductsCommand => _showFilterProductsCommand ??= new Command(async () => await VisibleOptionForFiltersAsync());
    public ICommand FilterProductsCommand => _filterProductsCommand ??= new Command(async () => await FilterProducts());
    public ICommand ClosePopupFilterCommand => _closePopupFilterCommand ??= new Command(() => IsPopupFilterOpen = false);
    /// <summary>
    /// In this class ClearFilterOptionsSelected only closes the popup; ClearFilter is what resets
    /// the filter.
    /// </summary>
    public ICommand ClearFilterOptionsCommand => _clearFilterOptionsCommand ??= new Command(ClearFilterOptionsSelected);
    public ICommand ShowSortProductsCommand => _showSortProductsCommand ??= new Command(async () => await ShowSortProductsAsync());
    public ICommand ClearSortOptionsCommand => _clearSortOptionsCommand ??= new Command(ClearSortOptionsSelected);
    public ICommand ClosePopupSortCommand => _closePopupSortCommand ??= new Command(() => IsPopupSortOpen = false);

    public int ProductNameAmountLines { get => _productNameAmountLines; set => SetProperty(ref _productNameAmountLines, value); }
    public string CategoryName { get => _categoryName; set => SetProperty(ref _categoryName, value); }
    public bool IsPopupFilterOpen { get => _isPopupFilterOpen; set => SetProperty(ref _isPopupFilterOpen, value); }
    public bool IsPopupSortOpen { get => _isPopupSortOpen; set => SetProperty(ref _isPopupSortOpen, value); }
    public bool IsPopupOpen { get => _isPopupOpen; set => SetProperty(ref _isPopupOpen, value); }
    public bool IsRefreshing { get => _isRefreshing; set => SetProperty(ref _isRefreshing, value); }
    public bool IsEmptyCollection { get => _isEmptyCollection; set => SetProperty(ref _isEmptyCollection, value); }
    public bool BannerVisible { get => _bannerVisible; set => SetProperty(ref _bannerVisible, value); }
    public bool IsProcessingBanners { get => _isProcessingBanners; set => SetProperty(ref _isProcessingBanners, value); }
    public bool IsVisibleInCategory { get => _isVisibleInCategory; set => SetProperty(ref _isVisibleInCategory, value); }
    public bool IsVisibleCategoriesFilterSection { get => _isVisibleCategoriesFilterSection; set => SetProperty(ref _isVisibleCategoriesFilterSection, value); }
    public bool IsVisibleHigherDiscountPercentage { get => _isVisibleHigherDiscountPercentage; set => SetProperty(ref _isVisibleHigherDiscountPercentage, value); }

    /// <summary>The product card chosen to be added (numeric input popup).</summary>
    public ProductStoreCardDTO? SelectedProductCard { get => _selectedProductCard; set => SetProperty(ref _selectedProductCard, value); }

    /// <summary>The shopping cart of the customer.</summary>
    protected async Task<ShoppingCart> GetShoppingCartAsync() => await _shoppingCartService.GetAsync();
    protected string _searchProduct = string.Empty;
    private bool _isSearchProductsControlVisible;
    private bool _showSelectSiteControl;

    /// <summary>The text typed in the store's search bar.</summary>
    public virtual string SearchProduct { get => _searchProduct; set => SetProperty(ref _searchProduct, value); }

    /// <summary>Searches the products by the typed text; each store view model sets it.</summary>
    public ICommand SearchProductCommand { get; protected set; }

    public bool IsSearchProductsControlVisible { get => _isSearchProductsControlVisible; set => SetProperty(ref _isSearchProductsControlVisible, value); }

    /// <summary>True when a guest (no logged-in user) must choose the site (branch office) before buying.</summary>
    public bool ShowSelectSiteControl { get => _showSelectSiteControl; set => SetProperty(ref _showSelectSiteControl, value); }

    /// <summary>Set by the store views that show products without price or without the add-to-cart button.</summary>
    public bool HideProductPrice { get; set; }
    public bool HideAddCartButton { get; set; }

    /// <summary>Shows or hides the store's search bar.</summary>
    protected Task SetSearchProductsControlAsync(bool isVisible = true)
    {
        IsSearchProductsControlVisible = isVisible;
        return Task.CompletedTask;
    }

    /// <summary>A guest sees the site selector; a logged-in customer buys at the site of the address.</summary>
    protected void ShowSelectSiteControlForNotAuthenticatedUser()
    {
        // A null customer in the cache is what marks the user as a guest.
        ShowSelectSiteControl = _customerCacheService.Get() == null;
    }

    /// <summary>Reads the cart again so that the product cards show what it holds.</summary>
    protected async Task RefreshShoppingCartInformationAsync()
    {
        await RefreshProductCardsQuantityCartCacheLoaded();
    }

    private string _totalFormatted = string.Empty;

    /// <summary>The cart's total, as the server priced it.</summary>
    public string TotalFormatted { get => _totalFormatted; set => SetProperty(ref _totalFormatted, value); }

    /// <summary>The cart was loaded from its cache: the badge, the total and each card's quantity show what it holds.</summary>
    protected async Task RefreshProductCardsQuantityCartCacheLoaded()
    {
        var cart = await _shoppingCartService.GetAsync();
        // TotalCount counts lines (see OnViewAppearingAsync), and TotalFormatted is the cart's own
        // text.
        TotalCount = cart.Items.Count;
        TotalFormatted = cart.TotalFormatted;
        foreach (var productCard in ProductCards)
            productCard.SetItemQuantity(cart.Items.FirstOrDefault(i => i.Product.Id == productCard.ProductStoreInformation.ProductBranchOfficeId)?.Quantity ?? 0);
    }

    /// <summary>An item was added to the cart: the cards are shown again with it.</summary>
    protected void RefreshProductCardsQuantityItemCartAdded(ItemCartAddedEventArgs itemCartAddedEventArgs)
    {
        // This only raises a change for ProductCards. It reads neither the arguments nor the cart,
        // so card quantities stay as they were.
        OnPropertyChanged(nameof(ProductCards));
    }

    /// <summary>The cart was emptied: no card keeps a quantity.</summary>
    protected void RefreshProductCardsQuantityCartEmptied()
    {
        // This sets Quantity directly, unlike the SetItemQuantity call in the cache refresh, and
        // leaves TotalCount and TotalFormatted unchanged.
        foreach (var productCard in ProductCards)
            productCard.Quantity = 0;
    }

    /// <summary>A product card's quantity was set (ProductNumericInputPopupControl): the cart takes that quantity; a kit is configured first.</summary>
    protected virtual async void ProductCards_ItemChanged(object? sender, ProductStoreCardItemChangedArgs e)
    {
        // A change with no item, or an item without store information, does nothing.
        if (e.Item?.ProductStoreInformation is not { } product)
            return;
        // The product type is compared with the name of ProductType.KD. A kit opens its
        // configuration view, and the quantity set on the card is not sent.
        if (product.ProductType == Enum.GetName(TalvoDex.Core.Constants.Enums.ProductType.KD))
        {
            await AddKitProductAsync(new ProductInformationUI { ProductBranchOfficeId = product.ProductBranchOfficeId, Name = product.Name, MaxQuantity = product.MaxQuantity, CustomerLimit = product.CustomerLimit });
            return;
        }
        // The popup's quantity goes to the cart with OverrideQuantity set.
        await AddItemToShoppingCartAsync(new() { ProductBranchOfficeId = product.ProductBranchOfficeId, Quantity = e.Item.Quantity, ProductName = product.Name, OverrideQuantity = true });
    }

    /// <summary>True when the filter sections hold the data for the filter options.</summary>
    protected bool LoadFilterHierarchyData()
    {
        // With no sections, the current options and their checks stay as they are, and the result
        // is false.
        if (FilterSectionCollection == null || FilterSectionCollection.Count == 0)
            return false;
        LoadFilterOptions();
        return true;
    }

    /// <summary>Fills the filter options from the filter sections.</summary>
    protected void LoadFilterOptions()
    {
        // Empty groups and no selected ids rebuild every option from the sections, all unchecked;
        // ClearFilter relies on this.
        GetFilterOptions(Enumerable.Empty<FilterItemDTO>(), Enumerable.Empty<FilterItemDTO>(), Enumerable.Empty<FilterItemDTO>(), new List<Guid>());
    }

    /// <summary>Fills the filter options: the given groups narrow the options of their section; the selected ids stay selected.</summary>
    protected void GetFilterOptions(IEnumerable<FilterItemDTO> manufacturersGroup, IEnumerable<FilterItemDTO> classificationsGroup, IEnumerable<FilterItemDTO> brandsGroup, List<Guid> filterIdsList)
    {
        ObservableList<ProductBrandUI> Options(string sectionName, IEnumerable<FilterItemDTO> group, string selectedName)
        {
            // An empty group falls back to every section whose Name matches exactly, accents and
            // case included. Sections with the same name are merged.
            var items = group.Any() ? group : FilterSectionCollection?.Where(s => s.Name == sectionName).SelectMany(s => s.Items) ?? Enumerable.Empty<FilterItemDTO>();
            var list = new ObservableList<ProductBrandUI>();
            foreach (var item in items)
            {
                var option = new ProductBrandUI { Id = item.Id, Name = item.Name, IsSelected = filterIdsList.Contains(item.Id) };
                // Any property change of an option raises the count for its section.
                option.PropertyChanged += (sender, e) => OnPropertyChanged(selectedName);
                list.Add(option);
            }
            return list;
        }
        // The lists are replaced, not refilled, so the counts are raised afterwards for views
        // bound to the old lists.
        Classifications = Options("Categorías", classificationsGroup, nameof(ClassificationsSelected));
        Manufacturers = Options("Fabricantes", manufacturersGroup, nameof(ManufacturersSelected));
        ProductBrands = Options("Marcas", brandsGroup, nameof(ProductBrandsSelected));
        OnPropertyChanged(nameof(ClassificationsSelected));
        OnPropertyChanged(nameof(ManufacturersSelected));
        OnPropertyChanged(nameof(ProductBrandsSelected));
    }

    /// <summary>Sort options of the search results view; the sort popup shows them.</summary>
    protected void GetSortOptionsInSearchView()
    {
        var sortSettings = new List<SortSetting> { SortSetting.PriceAsc, SortSetting.PriceDesc, SortSetting.MostPurchased, SortSetting.Promotions };
        // The flag is read only when the options are built; changing it later does not add or
        // remove this option.
        if (IsVisibleHigherDiscountPercentage)
            sortSettings.Add(SortSetting.HigherDiscountPercentage);
        SetSortOptions(sortSettings);
    }

    /// <summary>Sort options of the promotions view; the sort popup shows them.</summary>
    protected void GetSortOptionsInPromos()
    {
        SetSortOptions(new List<SortSetting> { SortSetting.PriceAsc, SortSetting.PriceDesc, SortSetting.HigherDiscountPercentage, SortSetting.NewestPromotions });
    }

    /// <summary>The sort popup's options, the one that applies checked; checking one unchecks the others.</summary>
    private void SetSortOptions(IEnumerable<SortSetting> sortSettings)
    {
        var options = new ObservableList<SortStructure>();
        foreach (var sortSetting in sortSettings)
        {
            // An option is checked only when it matches the applied sort, so a pick that was never
            // applied is lost when the options are rebuilt.
            var option = new SortStructure
            {
                SortType = sortSetting,
                Description = sortSetting switch
                {
                    SortSetting.PriceAsc => AppResources.Sort_PriceAscSortOptionText,
                    SortSetting.PriceDesc => AppResources.Sort_PriceDescSortOptionText,
                    SortSetting.MostPurchased => AppResources.Sort_MostPurchasedSortOptionText,
                    SortSetting.HigherDiscountPercentage => AppResources.Sort_HigherDiscountPercentageSortOptionText,
                    SortSetting.NewestPromotions => AppResources.Sort_NewestPromotionsSortOptionText,
                    _ => AppResources.Sort_PromotionsSortOptionText
                },
                IsSelected = EffectiveSelectedSortOption?.SortType == sortSetting
            };
            option.PropertyChanged += (sender, e) =>
            {
                // Only a check clears the others. Setting them to false runs their handlers, which
                // stop at the IsSelected test, so nothing loops. All options may end up unchecked.
                if (e.PropertyName == nameof(SortStructure.IsSelected) && option.IsSelected)
                    foreach (var other in options.Where(o => o != option))
                        other.IsSelected = false;
            };
            options.Add(option);
        }
        SortOptions = options;
    }

    /// <summary>Reports a banner click to the monitoring service.</summary>
    protected void TrackBannerClick(string source, BannerPopUpInformationDTO banner, BannerByProductAnalytics? analytics = null, BannerByCategoryAnalytics? categories = null)
    {
        // The banner id is sent as a string, and the type is always PopUp.
        _applicationMonitoringService.TrackBannerClick(banner.BannerPopUpId.ToString(), BannerInteractionType.Click, source, banner.Description, BannerType.PopUp, analytics, categories);
    }

    /// <summary>Reports the page of products reached by scrolling.</summary>
    public void TrackScroll(int pageIndex, int pageCount)
    {
        _applicationMonitoringService.TrackScroll(ViewName, pageIndex, pageCount);
    }

    /// <summary>The order item of a product of the store, from its card detail; null when the backend does not answer.</summary>
    protected async Task<OrderItemUI?> GetOrderItemUI(Guid productBranchOfficeId)
    {
        var address = await CustomerHelper.GetAddressAsync();
        var response = await _inventoryService.StoreGetProductCardDetailAsync(new ProductStoreCardDetailRequestDTO
        {
            ProductBranchOfficeId = productBranchOfficeId,
            CustomerAddressId = address.Id,
        });
        // An invalid response gives null. A valid one is taken to carry Data.Payload.
        if (response.IsValidResponse().Equals(false))
            return null;
        return ProductMapper.ToOrderItemUI(response.Data!.Payload!.Entity, TalvoDex.Mobile.Resources.Helpers.ResourceHelper.PrimaryColor);
    }

    /// <summary>Opens the detail of a product.</summary>
    protected Task ShowProductDetails(string source, OrderItemUI orderItem)
        => _navigationService.NavigateToAsync(ViewNames.ProductDetailView, new NavigationParameters
        {
            { Constants.Variables.SelectedProduct, orderItem },
        });

    /// <summary>Opens the detail of a related product from the detail of another product.</summary>
    protected Task ShowProductDetails(string source, OrderItemUI relatedProduct, OrderItemUI fromProduct)
        => ShowProductDetails(source, relatedProduct);

    /// <summary>Opens the products of a category.</summary>
    protected Task ShowProductsByCategoryAsync(Guid categoryId, string categoryName, string departmentName)
        => _navigationService.NavigateToAsync(ViewNames.SearchResultsView, new NavigationParameters
        {
            { Constants.Variables.NavigationOptions, new NavigationOptions { CategoryId = categoryId, CategoryName = categoryName, DepartmentName = departmentName, SearchType = SearchType.CategoryNoSearch } },
        });

    /// <summary>A tapped category goes where its behaviour's strategy sends it (products, alliance, content).</summary>
    protected Task CategoryTappedAsync(NavigationOptions navigationOptions)
        => _strategyService.GetStrategy<TalvoDex.Mobile.Services.Strategies.IPlatformOptionBehaviourStrategy>(navigationOptions.PlatformOption.Behaviour).Strategy.NavigateAsync(navigationOptions);

    /// <summary>Opens the kit configuration of a kit product.</summary>
    protected Task NavigateToProductKitView(ProductInformationUI productInformation)
        => _navigationService.NavigateToModalAsync(ViewNames.KitProductView, new NavigationParameters
        {
            { Constants.Variables.SelectedProduct, productInformation },
        });

    /// <summary>A kit product is configured before it goes to the cart.</summary>
    protected Task AddKitProductAsync(ProductInformationUI productInformation) => NavigateToProductKitView(productInformation);

    /// <summary>Adds a product to the cart.</summary>
    protected async Task AddItemToShoppingCartAsync(ShoppingCartAddItemRequest request)
    {
        var orderChanged = await _shoppingCartService.AddItemAsync(request.Quantity, request.ProductBranchOfficeId, request.OverrideQuantity);
        // A null result and a refusal are both shown. The server's message is used when it has
        // one; otherwise the error text names the product.
        if (orderChanged is null || orderChanged.Successed.Equals(false))
        {
            await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle,
                string.IsNullOrEmpty(orderChanged?.Message) ? string.Format(AppResources.ShoppingCart_AddProductErrorMessage, request.ProductName) : orderChanged.Message);
        }
        // The cart is read again even after a refusal, so the cards go back to the quantity the
        // cart really holds.
        await RefreshProductCardsQuantityCartCacheLoaded();
    }

    private bool _isUpdateCustomerInformationOpen;
    private ICommand? _updateCustomerInformationCommand;

    /// <summary>True while the notice that asks for the contact data (UpdateCustomerInformationControl) is open.</summary>
    public bool IsUpdateCustomerInformationOpen { get => _isUpdateCustomerInformationOpen; set => SetProperty(ref _isUpdateCustomerInformationOpen, value); }

    /// <summary>The notice's button: the customer updates the contact data of the current address.</summary>
    public ICommand UpdateCustomerInformationCommand => _updateCustomerInformationCommand ??= new Command(async () => await ExcecuteFuncAsync(async () =>
    {
        // The notice closes before the modal opens.
        IsUpdateCustomerInformationOpen = false;
        await _navigationService.NavigateToModalAsync(ViewNames.UpdateCustomerInformationView, new NavigationParameters
        {
            { Constants.Variables.Address, await CustomerHelper.GetAddressAsync() },
        });
    }));

    /// <summary>The logged-in customer is asked to update the contact information when a verification asked for it (the stored request is the user's).</summary>
    protected async Task ValidateUpdateCustomerInformationAsync()
    {
        var request = CustomerHelper.GetUpdateCustomerInformationRequest();
        // The account is fetched only when a stored request exists and the user is logged in. So
        // whenever account is non-null, request is non-null, which the ! below relies on.
        var account = request is null || IsUserAuthenticated.Equals(false) ? null : await _securityService.GetAccountAsync();
        // The notice opens only for the user the stored request belongs to.
        IsUpdateCustomerInformationOpen = account?.User is not null && account.User.Id.Equals(request!.UserId);
    }

    /// <summary>Reloads the banners of a store section.</summary>
    protected virtual async void RefreshBanner(BannerSection bannerSection)
    {
        // async void, so callers cannot wait for the banners to load.
        await LoadBannersAsync(bannerSection);
    }

    /// <summary>Opens the filter popup.</summary>
    protected virtual Task VisibleOptionForFiltersAsync()
    {
        IsPopupFilterOpen = true;
        return Task.CompletedTask;
    }

    /// <summary>
    /// The checked filter options and sort option go into the products' query, and the popups close; true when the
    /// products must be reloaded with them.
    /// </summary>
    protected virtual Task<bool> FilterProducts()
    {
        // Only checked options go into the query, as nullable ids. No check in a section gives an
        // empty list.
        ProductQueryFilterAndSort.FilterParameters = new FilterHierarchyParametersDTO
        {
            ManufacturerIds = Manufacturers.Where(x => x.IsSelected).Select(x => (Guid?)x.Id).ToList(),
            ClassificationIds = Classifications.Where(x => x.IsSelected).Select(x => (Guid?)x.Id).ToList(),
            ProductBrandIds = ProductBrands.Where(x => x.IsSelected).Select(x => (Guid?)x.Id).ToList()
        };
        TotalOptionsSelected = ManufacturersSelected + ClassificationsSelected + ProductBrandsSelected;

        // The first checked sort option applies; with none checked, the query gets SortSetting.Na
        // and the text is empty.
        EffectiveSelectedSortOption = SortOptions.FirstOrDefault(x => x.IsSelected);
        ProductQueryFilterAndSort.SortSetting = EffectiveSelectedSortOption?.SortType ?? SortSetting.Na;
        SelectedSortOptionText = EffectiveSelectedSortOption?.Description ?? string.Empty;

        IsPopupFilterOpen = false;
        IsPopupSortOpen = false;
        // Both popups close, and the result is always true in this class.
        return Task.FromResult(true);
    }

    /// <summary>No filter option applies any more; the options are shown unchecked and the filter popup closes.</summary>
    protected virtual void ClearFilter()
    {
        // If the sections are empty, LoadFilterHierarchyData leaves the old options checked while
        // the query and the badge show none.
        ProductQueryFilterAndSort.FilterParameters = new FilterHierarchyParametersDTO();
        TotalOptionsSelected = 0;
        LoadFilterHierarchyData();
        IsPopupFilterOpen = false;
    }

    /// <summary>Closes the filter popup once its selected options are cleared.</summary>
    protected virtual void ClearFilterOptionsSelected()
    {
        // Nothing is unchecked here; the options keep their checks.
        IsPopupFilterOpen = false;
    }

    /// <summary>Opens the sort popup.</summary>
    protected virtual Task ShowSortProductsAsync()
    {
        IsPopupSortOpen = true;
        return Task.CompletedTask;
    }

    /// <summary>No sort option applies any more; the sort popup closes.</summary>
    protected virtual void ClearSortOptionsSelected()
    {
        EffectiveSelectedSortOption = null;
        ProductQueryFilterAndSort.SortSetting = SortSetting.Na;
        SelectedSortOptionText = string.Empty;
        // Unchecking runs each option's handler, which acts only on a check, so nothing else
        // changes.
        foreach (var option in SortOptions)
            option.IsSelected = false;
        IsPopupSortOpen = false;
    }

    /// <summary>Navigates to the department of a product card.</summary>
    protected virtual void NavigateToDepartment(ProductStoreCardDTO productCard)
    {
        // A card without navigation information goes nowhere.
        if (productCard?.NavigationInformation != null)
            CardNavigationInformationGroup(productCard.NavigationInformation);
    }

    /// <summary>Navigates to a department by its id.</summary>
    protected virtual void ProductCardNavigateToDepartment(Guid departmentToNavigateId)
    {
    }

    /// <summary>Navigates to the destination of a card's navigation information.</summary>
    protected virtual void CardNavigationInformationGroup(CardNavigationInformationDTO cardNavigationInformation)
    {
        // Only the destination id is used; in this class the department navigation does nothing.
        if (cardNavigationInformation != null)
            ProductCardNavigateToDepartment(cardNavigationInformation.DestinyId);
    }

    /// <summary>Adds an order item to the shopping cart, as ShoppingCartViewModel adds a line; a refusal shows the app's message.</summary>
    protected virtual async Task AddProductAsync(OrderItemUI orderItem)
    {
        // The cast to int drops any fraction of ItemQuantity. Unlike AddItemToShoppingCartAsync,
        // no quantity override is passed and the cards are not refreshed afterwards.
        var orderChanged = await _shoppingCartService.AddItemAsync((int)orderItem.ItemQuantity, orderItem.Product.Id);
        if (orderChanged is null || orderChanged.Successed.Equals(false))
        {
            await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle,
                string.IsNullOrEmpty(orderChanged?.Message) ? string.Format(AppResources.ShoppingCart_AddProductErrorMessage, orderItem.Product.Name) : orderChanged.Message);
        }
    }

    /// <summary>Adds a related product card to the shopping cart with its quantity, as a store card's quantity goes into it.</summary>
    protected virtual async Task AddProductCardAsync(RelatedProductStoreCardUI productCard, string? source = null, bool overrideQuantity = false, bool fromNumericInput = false)
    {
        var product = productCard.RelatedProductInformation;
        // The quantity comes from the card; the card's product branch office id identifies the
        // product.
        await AddItemToShoppingCartAsync(new() { ProductBranchOfficeId = product.ProductBranchOfficeId, Quantity = productCard.Quantity, ProductName = product.Name, OverrideQuantity = overrideQuantity });
    }

    /// <summary>Shows the promotional banners of a store section, as SearchResultsViewModel shows a category's.</summary>
    protected async Task LoadBannersAsync(BannerSection bannerSection)
    {
        // BannerVisible takes the load's result. CarouselProducts is replaced with a new
        // collection built from the model's carousel products.
        BannerVisible = await _productCatalogModel.LoadBannerProductsAsync(bannerSection);
        CarouselProducts = new ProductsCarouselUICollection(_productCatalogModel.CarouselProducts);
    }

    /// <summary>A banner was tapped: it goes where its navigation type says (category, product, content).</summary>
    public Task BannerTappedAsync(string source, BannerPopUpInformationDTO banner)
    {
        // A null banner or an unlisted navigation type does nothing.
        switch (banner?.BannersPopUpNavigationType)
        {
            case BannersPopUpNavigationTypeEnum.NavigationCategories: return GoToCategory(banner, source);
            case BannersPopUpNavigationTypeEnum.NavigationProduct: return ShowProductDetailsFromHighlightedOffersContent(banner, source);
            case BannersPopUpNavigationTypeEnum.NavigationContentCategory: return GoToContentSubCategory(banner, source);
            case BannersPopUpNavigationTypeEnum.NavigationContentSubCategory: return GoToMyTips(banner, source);
            default: return Task.CompletedTask;
        }
    }

    /// <summary>Adds products (a favorite list's items) to the cart.</summary>
    protected async Task AddProductsAsync(IEnumerable<OrderItemUI> products)
    {
        // The cards and the badge are not refreshed here.
        await _shoppingCartService.AddItemsAsync(new OrderItemCollectionDTO(products));
    }

    /// <summary>The cart takes the customer's current address (as KitProductViewModel does).</summary>
    protected async Task RefreshCustomerAddressInShoppingCart()
    {
        var shoppingCart = await _shoppingCartService.GetAsync();
        var customerInformation = await CustomerHelper.GetAddressAsync();

        // The address id is set on the cart read above, and only SaveAsync below stores it.
        shoppingCart.CustomerAddressId = customerInformation.Id;

        await _shoppingCartService.SaveAsync();
    }
}
