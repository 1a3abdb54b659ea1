/*
 * Drives the store screen: it loads the top-level departments into Categories, shows the children
 * of the tapped department or category in Items, and builds a navigation request when a category
 * that is not a submenu is tapped. When the view appears, the base appearing logic runs first. The
 * search control, banner, department and customer-information loads then run concurrently.
 * Branch-office and address change events clear the collections and reload them if the view is
 * displayed. A deep-link target stored through SetCategoriesNavigationInformation waits until the
 * departments are loaded, then it selects a department and optionally a category. Cart events only
 * refresh the cart information.
 */
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Patterns;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Services.Strategies;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using static TalvoDex.Mobile.Services.Constants.Variables;
using IBranchOfficeService = TalvoDex.Core.FrontOffice.Interfaces.IBranchOfficeService;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class CategoriesViewModel : StoreViewModelBase
    {
        #region Atributtes
        /// <summary>
        /// Fetches option trees from the service: the Store root for the departments, and the
        /// children of a department or category on demand.
        /// </summary>
        private readonly IPlatformOptionService _platformOptionService;
        
        /// <summary>
        /// Busy flag for ClearCategoriesAsync. ExcecuteFuncAsync gets a setter and a getter for it.
        /// </summary>
        private bool _isRefreshingCategoriesFromChangeAddressOrBranchOffice;
        #endregion

        #region Commands
        public ICommand CategoryTappedCommand { get; }
        public ICommand DepartmentTappedCommand { get; }
        #endregion

        #region Properties
        /// <summary>
        /// Set only in the first-tap branch of DepartmentTappedAsync. A later tap compares against
        /// it by reference to decide whether to just re-show the cached children.
        /// CategoryTappedAsync reads its Name for tracking and for the navigation request.
        /// </summary>
        public PlatformOption SelectedDepartment { get; set; }

        private string _categoryName = string.Empty;

        /// <summary>
        /// Second-level list. It is always replaced with a new collection rather than mutated, so
        /// SetProperty raises a change for the binding.
        /// </summary>
        private PlatformOptionCollection _items = new PlatformOptionCollection();
        public PlatformOptionCollection Items 
        { 
            get => _items; 
            set => SetProperty(ref _items, value); 
        }

        public PlatformOption SelectedCategory { get; set; }

        public string CategoryName
        {
            get => _categoryName;
            set => SetProperty(ref _categoryName, value);
        }

        private bool _platformOptionCollectionLoading;
        /// <summary>
        /// Busy flag that LoadDepartmentCollectionAsync hands to ExcecuteFuncAsync while
        /// departments are being fetched.
        /// </summary>
        public bool PlatformOptionCollectionLoading
        {
            get => _platformOptionCollectionLoading;
            set => SetProperty(ref _platformOptionCollectionLoading, value);
        }

        /// <summary>
        /// Pending deep-link target. LoadDepartmentCollectionAsync consumes it and sets it back to
        /// null once it has been processed.
        /// </summary>
        private CategoriesNavigationInformation _categoriesNavigationInformation;

        #endregion

        #region Constructor

        public CategoriesViewModel(IShoppingCartService shoppingCartService,
            IFavoriteListModel favoriteListModel,
            IProductCatalogModel productCatalogModel,
            IApplicationMonitoringService applicationMonitoringService,
            IPlatformOptionService platformOptionService,
            ICustomerAddressService customerAddressService,
            ICustomerCacheService customerCacheService,
            ISecurityService securityService,
            IInventoryService inventoryService,
            IAccountCacheService accountCacheService,
            IAccountService accountHelperService,
            IGeographicLocationService geographicLocationService, 
            IBranchOfficeService branchOfficeService,
            ICustomerNotificationService customerNotificationService,
            IStrategyService strategyService,
            ICouponsService couponsService) : 
            base(shoppingCartService, 
                favoriteListModel, 
                productCatalogModel, 
                applicationMonitoringService,
                customerAddressService, 
                customerCacheService,
                securityService,
                accountCacheService,
                inventoryService,
                geographicLocationService,
                branchOfficeService,
                customerNotificationService,
                strategyService,
                couponsService)
        {
            Title = "Tienda";

            _platformOptionService = platformOptionService;

            // Static events. The handlers clear everything and reload only when ViewDisplayed is
            // true.
            CustomerHelper.BranchOfficeChanged += CustomerHelper_BranchOfficeChanged;
            CustomerHelper.AddressChanged += CustomerHelper_AddressChanged;

            CategoryTappedCommand = new Command<PlatformOption>(async (platformOption) => await CategoryTappedAsync(platformOption).ConfigureAwait(false));

            DepartmentTappedCommand = new Command<PlatformOption>(async (platformOption) => await DepartmentTappedAsync(platformOption).ConfigureAwait(false));

            // All three cart events end in RefreshShoppingCartInformationAsync.
            _shoppingCartService.ItemCartAdded += ShoppingCartService_ItemCartAdded;

            _shoppingCartService.CartEmptied += ShoppingCartService_CartEmptied;

            _shoppingCartService.CartCacheLoaded += ShoppingCartService_CartCacheLoaded;
        }
        #endregion

        #region Override methods

        public override async Task OnViewAppearingAsync()
        {
            // Awaited before the concurrent loads below, so those start only after the base
            // appearing work completes.
            await ExcecuteFuncAsync(() => base.OnViewAppearingAsync());

            // The four tasks run concurrently. The department and banner loads each use their own
            // busy handling.
            await Task.WhenAll(
                SetSearchProductsControlAsync(false),
                LoadBannersAsync(),
                LoadDepartmentCollectionAsync(),
                ValidateUpdateCustomerInformationAsync());

            ShowSelectSiteControlForNotAuthenticatedUser();
        }
        #endregion

        #region Private methods

        private void ClearDepartmentSelection()
        {
            // Despite the method name, this unselects every entry in Categories (the departments),
            // so only the newly tapped department ends up highlighted.
            foreach (PlatformOption category in Categories)
            {
                category.IsSelected = false;
            }
        }

        /// <summary>
        /// Emptying Categories matters: LoadDepartmentCollectionAsync then sees no departments and
        /// fetches them again instead of only processing navigation info.
        /// </summary>
        private Task ClearCategoriesAsync(bool forceLoadCategories = false)
        {
            return ExcecuteFuncAsync(async () =>
            {
                CategoryName = string.Empty;
                Items = new PlatformOptionCollection();
                Categories = new PlatformOptionCollection();

                BannerVisible = false;
                CarouselProducts = new ProductsCarouselUICollection();

                if (forceLoadCategories)
                    await Task.WhenAll
                    (
                        LoadBannersAsync(),
                        LoadDepartmentCollectionAsync()
                    );
            },
            (busy) => _isRefreshingCategoriesFromChangeAddressOrBranchOffice = busy,
            () => _isRefreshingCategoriesFromChangeAddressOrBranchOffice);
        }

        private async void CustomerHelper_BranchOfficeChanged(BranchOfficeChangedArgs branchOfficeChangedArgs)
        {
            // If the view is not displayed, nothing is reloaded now. The next OnViewAppearingAsync
            // reloads because Categories is empty.
            await ClearCategoriesAsync(ViewDisplayed);
        }

        private async void CustomerHelper_AddressChanged(AddressChangedArgs addressChangedArgs)
        {
            await ClearCategoriesAsync(ViewDisplayed);
        }

        private Task DepartmentTappedAsync(PlatformOption platformOption)
        {
            return ExcecuteFuncAsync(async () =>
            {
                // Cleared before the null check, so a null option (for example from FirstOrDefault
                // on an empty list) leaves Items empty.
                Items = new PlatformOptionCollection();

                if (platformOption == null)
                    return;
                PlatformOption = platformOption;

                // Re-tapping the current department only re-copies its cached children. There is
                // no tracking, no reselection and no fetch.
                if (SelectedDepartment != null && SelectedDepartment == platformOption)
                {
                    var optionRange = new PlatformOptionCollection();
                    foreach (PlatformOption platformOptionItem in platformOption.Items)
                    {
                        optionRange.Add(platformOptionItem);
                    }
                    Items = optionRange;
                }
                else
                {
                    SelectedDepartment = platformOption;
                    _applicationMonitoringService.TrackDepartment(platformOption);
                    CategoryName = $"{AppResources.Department_Label} {platformOption.Name}";
                    ClearDepartmentSelection();
                    platformOption.IsSelected = true;

                    // Children are fetched once per department and cached in its own Items, so
                    // later taps reuse them.
                    if (platformOption.Items.Count.Equals(0))
                    {
                        var (optionCollection, errorMessage) = await _platformOptionService.GetPlatformCollectionAsync(platformOption);
                        platformOption.Items.AddRange(optionCollection);
                    }

                    // A new collection is built so the Items setter sees a different instance and
                    // notifies the view.
                    var optionRangeNew = new PlatformOptionCollection();
                    foreach (PlatformOption platformOptionItem in platformOption.Items)
                    {
                        optionRangeNew.Add(platformOptionItem);
                    }
                    Items = optionRangeNew;
                }
            });
        }
        private Task CategoryTappedAsync(PlatformOption platformOption)
        {
            return ExcecuteFuncAsync(async () =>
            {
                // Behaviour is a string compared with the enum member's name. Submenu categories
                // drill down in place by replacing Items with their children. All other categories
                // fall through to navigation.
                if (platformOption.Behaviour.Equals(MenuSpecificBehaviourEnum.DefaultDisplayItemInSubmenu.ToString()))
                {
                    _applicationMonitoringService.TrackCategory(platformOption.Name, SelectedDepartment.Name);

                    PlatformOption = platformOption;
                    // The drill-down category's name replaces the department name here. The
                    // navigation request later strips the label back off.
                    CategoryName = $"{AppResources.Department_Label} {platformOption.Name}";
                    Items = new PlatformOptionCollection();

                    // Same lazy, once-only fetch of children as for departments.
                    if (platformOption.Items.Count.Equals(0))
                    {
                        var (optionCollection, errorMessage) = await _platformOptionService.GetPlatformCollectionAsync(platformOption);
                        platformOption.Items.AddRange(optionCollection);
                    }

                    var optionRange = new PlatformOptionCollection();
                    foreach (PlatformOption platformOptionItem in platformOption.Items)
                    {
                        optionRange.Add(platformOptionItem);
                    }
                    Items = optionRange;
                    return;
                }

                // SubCategoryName comes from the current CategoryName, not the tapped option. For
                // example, "<Department_Label> Shoes" becomes "Shoes". That is the department
                // name, or the last drilled-down submenu. AccountOption is resolved through the
                // strategy keyed by the option's Behaviour string.
                var request = new NavigationOptions
                {
                    PlatformOption = platformOption,
                    CategoryName = platformOption.Name,
                    CategoryId = platformOption.Id,
                    DepartmentName = SelectedDepartment.Name,
                    SearchType = TalvoDex.Mobile.Entity.Enums.SearchType.ProductosPrenda,
                    AllianceImageUrl = AllianceImageUrl,
                    SubCategoryName = CategoryName.Replace(AppResources.Department_Label, string.Empty).Trim(),
                    AccountOption = await _strategyService.GetStrategy<IAccountOptionStrategy>(platformOption.Behaviour).Strategy.GetOptionAsync()
                };

                // Connection exceptions from the whole block, including the strategy call, go to
                // HandleConnectionException.
                await base.CategoryTappedAsync(request);
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        private Task LoadDepartmentCollectionAsync()
        {
            return ExcecuteFuncAsync(async () =>
            {
                // True when Categories is not empty.
                bool categoriesAreLoaded = Categories.Count.Equals(0).Equals(false);
                if (categoriesAreLoaded)
                {
                    // Departments are already present: only a pending deep link is applied, and
                    // the currently selected department is kept.
                    if (_categoriesNavigationInformation != null)
                    {
                        await ProcessCategoriesNavigationInformationAsync(_categoriesNavigationInformation);
                        _categoriesNavigationInformation = null;
                    }
                    return;
                }

                // Placeholder data fills both lists while the real fetch is running.
                await FillShimmerDataAsync();

                // The root option for the Store module yields the top-level departments.
                var (optionCollection, errorMessage) = await _platformOptionService.GetPlatformCollectionAsync(PlatformOption.New(StoreModule.Store));
                PlatformOptionCollection optionRange = new PlatformOptionCollection();
                foreach (PlatformOption platformOption in optionCollection)
                {
                    optionRange.Add(platformOption);
                }
                Categories = optionRange;

                // Fixed 500 ms pause before any department is selected.
                await Task.Delay(500);
                // A pending deep link wins. Otherwise the first department is selected. On an
                // empty result FirstOrDefault gives null, and DepartmentTappedAsync just clears
                // Items.
                if (Enumerable.Any(Categories) && _categoriesNavigationInformation != null)
                {
                    await ProcessCategoriesNavigationInformationAsync(_categoriesNavigationInformation);
                    _categoriesNavigationInformation = null;
                }
                else
                {
                    await DepartmentTappedAsync(Enumerable.FirstOrDefault(Categories));
                }
            },
            (busy) => PlatformOptionCollectionLoading = busy,
            () => PlatformOptionCollectionLoading,
            ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// Both lists get separate collection instances built from the same mock categories.
        /// </summary>
        private async Task FillShimmerDataAsync()
        {
            var categories = await MockDataHelper.GetCategoriesAsync();
            PlatformOptionCollection optionRange = new PlatformOptionCollection();
            foreach (PlatformOption platformOption in categories)
            {
                optionRange.Add(platformOption);
            }
            Categories = optionRange;
            optionRange = new PlatformOptionCollection();
            foreach (PlatformOption platformOption in categories)
            {
                optionRange.Add(platformOption);
            }
            Items = optionRange;
        }

        /// <summary>
        /// Only stores the target. It takes effect during the next LoadDepartmentCollectionAsync,
        /// either right after loading or on the already-loaded path.
        /// </summary>
        public void SetCategoriesNavigationInformation(CategoriesNavigationInformation categoriesNavigationInformation)
        {
            _categoriesNavigationInformation = categoriesNavigationInformation;
        }

        /// <summary>
        /// Taps the department whose Id equals ParentDestinyId, which loads its children into
        /// Items. If DestinyId is set, it then taps the matching child as a category. If no
        /// department matches, nothing happens and no message is sent.
        /// </summary>
        public async Task ProcessCategoriesNavigationInformationAsync(CategoriesNavigationInformation categoriesNavigationInformation)
        {
            PlatformOption parentDepartment = Enumerable.FirstOrDefault(Categories, x => x.Id.Equals(categoriesNavigationInformation.ParentDestinyId));
            if (parentDepartment != null)
            {
                await DepartmentTappedAsync(parentDepartment);

                // Guid.Empty means the target is the department alone.
                if (!categoriesNavigationInformation.DestinyId.Equals(Guid.Empty))
                {
                    PlatformOption departmentDestiny = Enumerable.FirstOrDefault(Items, x => x.Id.Equals(categoriesNavigationInformation.DestinyId));
                    if (departmentDestiny != null)
                        await CategoryTappedAsync(departmentDestiny);
                }

                // Sent once the parent department is found, whether or not the destiny category
                // was matched.
                WeakReferenceMessenger.Default.Send(new SetDepartmentFromProductCatalogSuccessMessage(SetDepartmentFromProductCatalogSuccess));
            }
        }

        private async void ShoppingCartService_ItemCartAdded(ItemCartAddedEventArgs itemCartAddedEventArgs)
        {
            await RefreshShoppingCartInformationAsync();
        }

        private async void ShoppingCartService_CartEmptied(CartEmptyEventArgs cartEmptyEventArgs)
        {
            await RefreshShoppingCartInformationAsync();
        }

        private async void ShoppingCartService_CartCacheLoaded(CartLoadCacheEventArgs cartLoadCacheEventArgs)
        {
            await RefreshShoppingCartInformationAsync();
        }

        /// <summary>
        /// The Store banner loads only when the feature flag is on. Otherwise the banner state is
        /// left as it is.
        /// </summary>
        private async Task LoadBannersAsync()
        {
            //Main banner
            if (FeaturesFlagService.BannerInStoreSectionModule)
                await LoadBannersAsync(BannerSection.Store);
        }

        /// <summary>
        /// The bannerSection argument is ignored. When the flag is on, the Store section is always
        /// refreshed.
        /// </summary>
        protected override void RefreshBanner(BannerSection bannerSection)
        {
            //Main banner
            if (FeaturesFlagService.BannerInStoreSectionModule)
                base.RefreshBanner(BannerSection.Store);
        }
        #endregion
    }
}
