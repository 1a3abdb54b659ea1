/*
 * Shows manufacturer cards, which are platform options, in the store. The same view model serves
 * both a top-level list and a drill-down. NavigateParameters sets HasNavigationBar, and that flag
 * changes which option is requested and turns off banners, customer validation and the site
 * selector. On appearing, the search control, banners, cards and customer validation load in
 * parallel. Tapping a card opens another manufacturers view for a department or a category search.
 * Branch office and address changes clear and reload cards and banners; cart events refresh the
 * cart information.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using TalvoDex.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using Evmeria.Core.Patterns;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Models;
using TalvoDex.Mobile.Shared.Resources;
using System.Windows.Input;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.DTO;
using IBranchOfficeService = TalvoDex.Core.FrontOffice.Interfaces.IBranchOfficeService;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class ManufacturersViewModel : StoreViewModelBase
    {
        #region Private Properties
        private readonly IPlatformOptionService _platformOptionService;

        /// <summary>
        /// False for the top-level list; NavigateParameters sets it to true for a drill-down.
        /// </summary>
        private bool _hasNavigationBar;
        /// <summary>
        /// Each busy flag is handed to ExcecuteFuncAsync as a setter and getter pair, one for
        /// refreshing and one for fetching options.
        /// </summary>
        private bool _isRefreshingManufacturersFromChangeAddressOrBranchOffice;
        private bool _isProcessingPlatformOptions;
        #endregion

        #region Public Properties
        public ICommand CardTappedCommand { get; }
        #endregion

        #region Public UI Properties
        /// <summary>
        /// Starts as an empty, non-null collection, so Count and Any can be read before the first
        /// load.
        /// </summary>
        private PlatformOptionCollection _cardsCollection = new();

        public PlatformOptionCollection CardsCollection
        {
            get => _cardsCollection;
            set => SetProperty(ref _cardsCollection, value);
        }

        public bool HasNavigationBar
        {
            get => _hasNavigationBar;
            set => SetProperty(ref _hasNavigationBar, value);
        }
        #endregion

        #region Constructors
        public ManufacturersViewModel(IApplicationMonitoringService applicationMonitoringService, 
            IShoppingCartService shoppingCartService, IFavoriteListModel favoriteListModel, IProductCatalogModel productCatalogModel, 
            ICustomerAddressService customerAddressService, ICustomerCacheService customerCacheService, 
            ISecurityService securityService, IAccountCacheService accountCacheService, IInventoryService inventoryService, 
            IGeographicLocationService geographicLocationService, IBranchOfficeService branchOfficeService, 
            ICustomerNotificationService customerNotificationService, IPlatformOptionService platformOptionService,
            IStrategyService strategyService, ICouponsService couponsService)
            : base(shoppingCartService, favoriteListModel, productCatalogModel, applicationMonitoringService, customerAddressService,
                  customerCacheService, securityService, accountCacheService, inventoryService, geographicLocationService, 
                  branchOfficeService, customerNotificationService, strategyService, couponsService)
        {
            _platformOptionService = platformOptionService;

            Title = AppResources.Manufacturers_Title;

            CardTappedCommand = new Command<PlatformOption>(async (manufacturer) => await CardTappedCommandAsync(manufacturer));

            // These handlers are attached in the constructor and not removed in
            // OnViewDisappearingAsync, so they also run while the view is hidden.
            CustomerHelper.BranchOfficeChanged += CustomerHelper_BranchOfficeChanged;
            CustomerHelper.AddressChanged += CustomerHelper_AddressChanged;
            _shoppingCartService.ItemCartAdded += ShoppingCartService_ItemCartAdded;
            _shoppingCartService.CartEmptied += _shoppingCartService_CartEmptied;
            _shoppingCartService.CartCacheLoaded += ShoppingCartService_CartCacheLoaded;
        }
        #endregion

        #region Public Methods
        public override async Task OnViewAppearingAsync()
        {
            // The base appearing logic is awaited before the parallel tasks below are created.
            await ExcecuteFuncAsync(() => base.OnViewAppearingAsync(), ExceptionHandlerHelper.HandleConnectionException);

            // Each method is called while the array is built, so all four run at once; WhenAll
            // then waits for every one of them.
            var taskCollection = new[]
            {
                SetSearchProductsControlAsync(),
                LoadBannersAsync(),
                GetPlatformOptionsAsync(),
                ValidateUpdateCustomerInformationAsync()
            };

            await ExcecuteFuncAsync(async () => await Task.WhenAll(taskCollection));

            // Computed after every task has finished, so an empty result shows the empty state.
            IsEmptyCollection = CardsCollection.Count == 0;

            // The site selector for unauthenticated users appears only on the top-level list.
            if (HasNavigationBar.Equals(false))
            {
                ShowSelectSiteControlForNotAuthenticatedUser();
            }
        }

        public override Task OnViewDisappearingAsync()
        {
            return base.OnViewDisappearingAsync();
        }

        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            base.NavigateParameters(navigationParameters);

            // Replaces the fixed manufacturers title with the name of the option this drill-down
            // was opened for.
            Title = PlatformOption.Name;

            HasNavigationBar = true;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Customer information is validated only on the top-level list; in a drill-down this does
        /// nothing.
        /// </summary>
        protected async Task ValidateUpdateCustomerInformationAsync()
        {
            if (HasNavigationBar.Equals(false))
            {
                await base.ValidateUpdateCustomerInformationAsync();
            }
        }
        #endregion

        #region Private Methods
        private Task GetPlatformOptionsAsync()
        {
            return ExcecuteFuncAsync(async () =>
            {
                // Returns early if cards are already loaded, so appearing again does not refetch;
                // RefreshPlatformOptionsAsync clears the collection to force a reload.
                if (CardsCollection.Any())
                {
                    return;
                }

                // The top-level list asks for the Manufacturer module's default option; a
                // drill-down asks for the option it was opened with.
                var platformOption = PlatformOption.New(StoreModule.Manufacturer);

                if (HasNavigationBar)
                {
                    platformOption = PlatformOption;
                }

                (PlatformOptionCollection manufacturerCollection, string message) = await _platformOptionService.GetPlatformCollectionAsync(platformOption);

                // Results are copied into a new collection and assigned through the property
                // setter, rather than added one by one to the bound collection.
                if (manufacturerCollection.Count > 0)
                {
                    var platformOptionCollection = new PlatformOptionCollection();

                    foreach (var manufacturer in manufacturerCollection)
                    {
                        platformOptionCollection.Add(manufacturer);
                    }

                    CardsCollection = platformOptionCollection;
                }
                else if (message.IsNotNullOrEmpty())
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, message);
                }
            },
            isBusy => _isProcessingPlatformOptions = isBusy,
            () => _isProcessingPlatformOptions,
            ExceptionHandlerHelper.HandleConnectionException);
        }

        private async Task CardTappedCommandAsync(PlatformOption platformOption)
        {
            await ExcecuteFuncAsync(async () =>
            {
                // Behaviour is a string, compared with the enum member's name.
                if (platformOption.Behaviour.Equals(MenuSpecificBehaviourEnum.ManufacturerDepartment.ToString()))
                {
                    _applicationMonitoringService.TrackManufacturerDepartment(platformOption);
                    var navigationOptions = new NavigationOptions { PlatformOption = platformOption };
                    await _navigationService.NavigateToAsync(ViewNames.ManufacturersView, new NavigationParameters { { nameof(NavigationOptions), navigationOptions } });
                }
                else
                {
                    // Any other behaviour opens a category search: the tapped card gives the
                    // category, and this view's own PlatformOption gives the department name.
                    var navigationOptions = new NavigationOptions
                    {
                        AccountOption = new AccountOption(),
                        CategoryName = platformOption.Name,
                        CategoryId = platformOption.Id,
                        DepartmentName = PlatformOption.Name,
                        SearchType = SearchType.ManufacturerArea,
                        PlatformOption = platformOption
                    };

                    await CategoryTappedAsync(navigationOptions);
                }
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        private async void CustomerHelper_BranchOfficeChanged(BranchOfficeChangedArgs branchOfficeChangedArgs)
        {
            await RefreshPlatformOptionsAsync();
        }

        private async void CustomerHelper_AddressChanged(AddressChangedArgs addressChangedArgs)
        {
            await RefreshPlatformOptionsAsync();
        }

        private Task RefreshPlatformOptionsAsync()
        {
            return ExcecuteFuncAsync(async () =>
            {
                // Clearing the cards lets GetPlatformOptionsAsync get past its Any() guard on the
                // next load.
                CardsCollection = new PlatformOptionCollection();

                BannerVisible = false;

                CarouselProducts = new ProductsCarouselUICollection();

                // When the view is hidden, only the reset happens; the next OnViewAppearingAsync
                // loads into the now-empty collection.
                if (ViewDisplayed)
                {
                    var taskCollection = new[]
                    {
                        LoadBannersAsync(),
                        GetPlatformOptionsAsync()
                    };

                    await ExcecuteFuncAsync(async () => await Task.WhenAll(taskCollection));

                    IsEmptyCollection = CardsCollection.Count == 0;
                }
            }, busy => _isRefreshingManufacturersFromChangeAddressOrBranchOffice = busy, 
            () => _isRefreshingManufacturersFromChangeAddressOrBranchOffice);
        }

        private async void ShoppingCartService_ItemCartAdded(ItemCartAddedEventArgs itemCartAddedEventArgs)
        {
            await RefreshShoppingCartInformationAsync();
        }

        private async void _shoppingCartService_CartEmptied(CartEmptyEventArgs cartEmptyEventArgs)
        {
            await RefreshShoppingCartInformationAsync();
        }

        private async void ShoppingCartService_CartCacheLoaded(CartLoadCacheEventArgs cartLoadCacheEventArgs)
        {
            await RefreshShoppingCartInformationAsync();
        }
        private async Task LoadBannersAsync()
        {
            // Banners load only when the feature flag is on and only on the top-level list.
            if (FeaturesFlagService.BannerInManufacturerSectionModule)
            {
                if (HasNavigationBar.Equals(false))
                {
                    await LoadBannersAsync(BannerSection.Manufacturer);
                }
            }
        }

        /// <summary>
        /// Whatever section is passed in, the Manufacturer banner is refreshed, and only while the
        /// feature flag is on.
        /// </summary>
        protected override void RefreshBanner(BannerSection bannerSection)
        {
            if (FeaturesFlagService.BannerInManufacturerSectionModule)
            {
                base.RefreshBanner(BannerSection.Manufacturer);
            }
        }

        #endregion
    }
}
