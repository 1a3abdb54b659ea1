/*
 * View model for the promotions catalog. It loads promo banners and the first page of products
 * when the view appears, appends later pages through LoadingCommand, and reloads the first page
 * after filter, sort or pull-to-refresh changes. When the branch office or address changes, it
 * reloads the cart cache and empties the catalog so the appearing logic fetches everything again.
 * Cart events refresh the cart information and card quantities, and CartEmptied sets
 * WasCartEmptied, which the next appearance reads and clears. A quantity edit needs
 * OpenProductNumericInputPopup to run first so that the accept or cancel call has a selected
 * product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Patterns;
using Evmeria.Mobile.Core.Interfaces;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Models;
using TalvoDex.Mobile.Shared.Helpers;
using IBranchOfficeService = TalvoDex.Core.FrontOffice.Interfaces.IBranchOfficeService;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    /// <summary>
    /// Promotions catalog screen built on StoreViewModelBase, with the title, banner section and
    /// sort options fixed to promos.
    /// </summary>
    internal class ProductCatalogViewModel : StoreViewModelBase
    {
        /// <summary>
        /// Guard in ClearCatalog so a second clear is ignored while one is still reloading.
        /// </summary>
        private bool _isClearing;
        /// <summary>
        /// Backing field for WasCartEmptied.
        /// </summary>
        private bool _wasCartEmptied;
        /// <summary>
        /// Busy flag given as setter and getter to ExcecuteFuncAsync by both location-change
        /// handlers, which share it.
        /// </summary>
        private bool _isRefreshingProductsFromChangeAddress;
        /// <summary>
        /// Busy flag given as setter and getter to ExcecuteFuncAsync for first-page product loads.
        /// </summary>
        private bool _isProcessingProducts;
        private bool _isProcessingBanners;
        /// <summary>
        /// Product whose quantity is edited in the numeric popup; it is set on open and cleared on
        /// cancel.
        /// </summary>
        private ProductStoreCardDTO _selectedProduct;
        /// <summary>
        /// Backing field for ProductQuantityEntryValue.
        /// </summary>
        private double _productQuantityEntryValue;
        private readonly IShoppingCartCacheService _shoppingCartCacheService;

        /// <summary>
        /// Hands the shared services to the base, keeps the cart cache service, and subscribes to
        /// CustomerHelper and cart-service events for the life of the instance.
        /// </summary>
        public ProductCatalogViewModel(IShoppingCartService shoppingCartService,
            IFavoriteListModel favoriteListModel,
            IProductCatalogModel productCatalogModel,
            IApplicationMonitoringService applicationMonitoringService,
            ICustomerCacheService customerCacheService,
            ICustomerAddressService customerAddressService,
            ISecurityService securityService,
            IGeographicLocationService geographicLocationService,
            IBranchOfficeService branchOfficeService,
            IInventoryService inventoryService,
            IAccountCacheService accountCacheService,
            ICustomerNotificationService customerNotificationService,
            IStrategyService strategyService,
            ICouponsService couponsService,
            IShoppingCartCacheService shoppingCartCacheService)
            : base(shoppingCartService, favoriteListModel, productCatalogModel, applicationMonitoringService, customerAddressService, customerCacheService, securityService, accountCacheService, inventoryService, geographicLocationService, branchOfficeService, customerNotificationService, strategyService, couponsService)
        {
            // Title and CategoryName both read "Promos".
            Title = CategoryName = "Promos";
            _shoppingCartCacheService = shoppingCartCacheService;
            // Infinite-scroll command; each run appends the next page through NextPage.
            LoadingCommand = new Command(async () => await NextPage().ConfigureAwait(false));

            // EVENTS OF CustomerHelper
            CustomerHelper.BranchOfficeChanged += CustomerHelper_BranchOfficeChanged;
            CustomerHelper.AddressChanged += CustomerHelper_AddressChanged;

            // EVENTS OF _shoppingCartService
            _shoppingCartService.ItemCartAdded += ShoppingCartService_ItemCartAdded;
            _shoppingCartService.CartEmptied += ShoppingCartService_CartEmptied;
            _shoppingCartService.CartCacheLoaded += ShoppingCartService_CartCacheLoaded;

            // COMMANDS
            RefreshCommand = new Command(async () => await RefreshProductsAsync());

            // On a LoadCartCloseSessionMessage it detaches the branch-office and address handlers
            // registered above.
            WeakReferenceMessenger.Default.Register<LoadCartCloseSessionMessage>(this, (r, m) =>
            {
                UnsubscribeShoppingCartEvents();
            });

            OpenProductNumericInputPopupCommand = new Command<ProductStoreCardDTO>(OpenProductNumericInputPopup);
        }

        /// <summary>
        /// Removes only the two CustomerHelper handlers.
        /// </summary>
        private void UnsubscribeShoppingCartEvents()
        {
            CustomerHelper.BranchOfficeChanged -= CustomerHelper_BranchOfficeChanged;
            CustomerHelper.AddressChanged -= CustomerHelper_AddressChanged;
        }

        /// <summary>
        /// Runs the base appearing logic first, then starts four loads together and awaits them as
        /// one batch.
        /// </summary>
        public override async Task OnViewAppearingAsync()
        {
            await ExcecuteFuncAsync(() => base.OnViewAppearingAsync(), TalvoDex.Mobile.Shared.Helpers.ExceptionHandlerHelper.HandleConnectionException);

            async Task LoadBannersIfEmptyAsync()
            {
                // Banners are fetched only while the carousel is empty, so they are not reloaded
                // on every appearance.
                if (CarouselProducts.Count.Equals(0))
                {
                    await LoadBannersAsync().ConfigureAwait(false);
                }
            }

            async Task LoadProductsIfNeededAsync()
            {
                // Reloads when there are no cards yet or the cart was emptied since the last load,
                // so quantities shown on cards are rebuilt; the flag is cleared after the load.
                if (ProductCards.Any() == false || WasCartEmptied)
                {
                    await LoadProductsAsync(false).ConfigureAwait(false);
                    WasCartEmptied = false;
                }
            }

            // Each task starts as soon as the array is built, so the four run concurrently and
            // Task.WhenAll only waits for them.
            var taskCollection = new Task[4]
            {
                SetSearchProductsControlAsync(true),

                LoadBannersIfEmptyAsync(),

                LoadProductsIfNeededAsync(),

                ValidateUpdateCustomerInformationAsync()
            };

            await ExcecuteFuncAsync(async () => await Task.WhenAll(taskCollection));

            // Runs after the whole batch, not in parallel with it.
            ShowSelectSiteControlForNotAuthenticatedUser();
        }

        public override Task OnViewDisappearingAsync()
        {
            return base.OnViewDisappearingAsync();
        }

        /// <summary>
        /// Pull-to-refresh handler; it always goes back to the first page with no count toast.
        /// </summary>
        private async Task RefreshProductsAsync()
        {
            // IsRefreshing is cleared before the reload starts, not after it.
            IsRefreshing = false;
            await ExcecuteFuncAsync(async () => await LoadProductsAsync(false).ConfigureAwait(false));
        }

        #region FILTER
        /// <summary>
        /// Before the filter options open, reloads the filter hierarchy when the lists are missing
        /// or nothing is selected in any of them; a false result aborts.
        /// </summary>
        protected override async Task VisibleOptionForFiltersAsync()
        {
            IsVisibleInCategory = false;
            IsVisibleCategoriesFilterSection = true;

            if (Manufacturers == null || Classifications == null || ProductBrands == null)
            {
                if (LoadFilterHierarchyData().Equals(false))
                {
                    return;
                }
            }
            else if (Manufacturers.Where(x => x.IsSelected).Select(y => (Guid?)y.Id).ToList().Count.Equals(0) &
                    Classifications.Where(x => x.IsSelected).Select(y => (Guid?)y.Id).ToList().Count.Equals(0) &
                    ProductBrands.Where(x => x.IsSelected).Select(y => (Guid?)y.Id).ToList().Count.Equals(0))
            {
                if (LoadFilterHierarchyData().Equals(false))
                {
                    return;
                }
            }

            await base.VisibleOptionForFiltersAsync();
        }

        /// <summary>
        /// Reloads the first page with a count toast only when the base filter returns true; this
        /// override returns true in every case.
        /// </summary>
        protected override async Task<bool> FilterProducts()
        {
            await ExcecuteFuncAsync(async () =>
            {
                if (await base.FilterProducts())
                {
                    await LoadProductsAsync(true).ConfigureAwait(false);
                }
            });

            return true;
        }

        /// <summary>
        /// async void, so callers cannot await the reload that follows the base clear.
        /// </summary>
        protected override async void ClearFilter()
        {
            await ExcecuteFuncAsync(async () =>
            {
                base.ClearFilter();
                await LoadProductsAsync(false).ConfigureAwait(false);
            });
        }

        /// <summary>
        /// The ClearFilter call is not awaited, so the popup closes and the base clear runs while
        /// the product reload may still be in progress.
        /// </summary>
        protected override void ClearFilterOptionsSelected()
        {
            ClearFilter();
            IsPopupFilterOpen = false;
            base.ClearFilterOptionsSelected();
        }
        #endregion
        #region SORT
        /// <summary>
        /// Does nothing when no sort option is in effect; otherwise it closes the popup, clears the
        /// sort and reloads the first page.
        /// </summary>
        protected override async void ClearSortOptionsSelected()
        {
            await ExcecuteFuncAsync(async () =>
            {
                if (EffectiveSelectedSortOption == null)
                {
                    return;
                }

                IsPopupSortOpen = false;
                base.ClearSortOptionsSelected();
                await LoadProductsAsync(false).ConfigureAwait(false);
            });
        }
        #endregion

        /// <summary>
        /// Replaces both collections with empty ones. If forceViewAppearing is true,
        /// OnViewAppearingAsync then sees an empty carousel and no cards and reloads both right
        /// away. If false, the same checks trigger the reload the next time the view appears.
        /// </summary>
        private async Task ClearCatalog(bool forceViewAppearing)
        {
            if (_isClearing)
            {
                return;
            }

            _isClearing = true;

            CarouselProducts = new ProductsCarouselUICollection();
            ProductCards = new ProductCardUICollection();

            if (forceViewAppearing)
            {
                await OnViewAppearingAsync();
            }

            _isClearing = false;
        }

        /// <summary>
        /// The cart cache is reloaded before the catalog is cleared, and the immediate refill
        /// happens only while the view is displayed.
        /// </summary>
        private async void CustomerHelper_BranchOfficeChanged(BranchOfficeChangedArgs branchOfficeChangedArgs)
        {
            await ExcecuteFuncAsync(async () =>
            {
                await LoadCacheCartAsync();
                await ClearCatalog(ViewDisplayed);
            }, (busy) => _isRefreshingProductsFromChangeAddress = busy, () => _isRefreshingProductsFromChangeAddress);
        }

        private async Task LoadCacheCartAsync()
        {
            await _shoppingCartCacheService.LoadShoppingCartCacheAsync();
        }

        /// <summary>
        /// Same sequence as the branch-office handler, sharing its busy flag.
        /// </summary>
        private async void CustomerHelper_AddressChanged(AddressChangedArgs addressChangedArgs)
        {
            await ExcecuteFuncAsync(async () =>
            {
                await LoadCacheCartAsync();
                await ClearCatalog(ViewDisplayed);
            }, (busy) => _isRefreshingProductsFromChangeAddress = busy, () => _isRefreshingProductsFromChangeAddress);
        }

        /// <summary>
        /// Loads the first page for the current filter and sort and replaces cards and messages
        /// wholesale.
        /// </summary>
        private Task LoadProductsAsync(bool showLongToastMessage)
        {
            return ExcecuteFuncAsync(async () =>
            {
                // The index is reset so that LoadInitialProductsAsync starts again from the first
                // page.
                _productCatalogModel.ResetPageIndex();
                var res = await _productCatalogModel.LoadInitialProductsAsync(ProductQueryFilterAndSort).ConfigureAwait(false);

                // On a null result, a snackbar is shown and the current cards, messages and
                // filters stay as they were.
                if (res == null)
                {
                    await _deviceCommunicatorService.LongSnackbarAsync("Ocurrió un error al cargar los productos.", PrimaryButtonColor, NavigationOptions.PlatformOption.PrimaryButtonTextColor);
                    return;
                }

                // FILTERS
                if (res.FilterSectionCollection != null) FilterSectionCollection = res.FilterSectionCollection;

                // Assigned from the result without a null check, unlike FilterSectionCollection
                // above, which keeps its old value when the result has none.
                ProductNameAmountLines = res.ProductNameAmountLines;

                UserMessagesCollection userMessages = new UserMessagesCollection();
                foreach (var item in res.UserMessages) userMessages.Add(item);

                UserMessages = userMessages;
                HasUserMessages = UserMessages.Any();

                ProductCardUICollection productCardsUI = new ProductCardUICollection();
                foreach (var item in res.ProductCardsUI) productCardsUI.Add(item);

                ProductCards = productCardsUI;

                // EVENT OF ProductCards
                ProductCards.ItemChanged += ProductCards_ItemChanged;

                // For example, with showLongToastMessage true and 12 cards, the snackbar reports
                // 12 products; with 0 cards no message is shown.
                if (res.ProductCardsUI.Count > 0 && showLongToastMessage)
                {
                    var itemsMessage = string.Format("Encontramos {0} producto(s).", res.ProductCardsUI.Count);
                    await _deviceCommunicatorService.LongSnackbarAsync(itemsMessage, PrimaryButtonColor, NavigationOptions.PlatformOption.PrimaryButtonTextColor);
                }
            }, (isBusy) => _isProcessingProducts = isBusy, () => _isProcessingProducts,
                TalvoDex.Mobile.Shared.Helpers.ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// Appends the next page to ProductCards; the page index is not reset, so it continues from
        /// the model's current page state.
        /// </summary>
        private Task NextPage()
        {
            return ExcecuteFuncAsync(async () =>
            {
                // LOAD INITIAL PRODUCTS
                if (_productCatalogModel.HasMorePages.Equals(false)) return;
                var res = await _productCatalogModel.LoadInitialProductsAsync(ProductQueryFilterAndSort).ConfigureAwait(false);

                if (res == null)
                {
                    await LongSnackbarAsync("Ocurrió un error al cargar los productos.").ConfigureAwait(false);
                    return;
                }

                // Replaces user messages only when this page brought some, so an empty page keeps
                // the earlier ones.
                if (res.UserMessages.Count.Equals(0).Equals(false))
                {
                    UserMessagesCollection userMessages = new UserMessagesCollection();
                    foreach (var item in res.UserMessages) userMessages.Add(item);

                    UserMessages = userMessages;
                    HasUserMessages = UserMessages.Any();
                }

                if (res.ProductCardsUI.Count > 0)
                {
                    ProductCards.AddRange(res.ProductCardsUI);
                }
                else
                {
                    // An empty page returns before TrackScroll is called.
                    return;
                }

                // Reports the model's current page and page count after cards were appended.
                TrackScroll(_productCatalogModel.CurrentPage, _productCatalogModel.PageCount);
            }, TalvoDex.Mobile.Shared.Helpers.ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// The catalog's banners always come from the Promotions section.
        /// </summary>
        private async Task LoadBannersAsync()
        {
            await LoadBannersAsync(BannerSection.Promotions);
        }

        /// <summary>
        /// Ignores the requested section and always refreshes Promotions.
        /// </summary>
        protected override void RefreshBanner(BannerSection bannerSection)
        {
            base.RefreshBanner(BannerSection.Promotions);
        }

        /// <summary>
        /// Loads the promo-specific sort options before the base shows the sort UI.
        /// </summary>
        protected override async Task ShowSortProductsAsync()
        {
            GetSortOptionsInPromos();
            await base.ShowSortProductsAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Refreshes the cart totals first, then the quantity on the matching card.
        /// </summary>
        private async void ShoppingCartService_ItemCartAdded(ItemCartAddedEventArgs itemCartAddedEventArgs)
        {
            await RefreshShoppingCartInformationAsync().ConfigureAwait(false);
            RefreshProductCardsQuantityItemCartAdded(itemCartAddedEventArgs);
        }

        private async void ShoppingCartService_CartEmptied(CartEmptyEventArgs cartEmptyEventArgs)
        {
            // Set before the refresh so the next appearance reloads the products even if the
            // handler is still running.
            WasCartEmptied = true;
            await RefreshShoppingCartInformationAsync().ConfigureAwait(false);
            RefreshProductCardsQuantityCartEmptied();
        }

        private async void ShoppingCartService_CartCacheLoaded(CartLoadCacheEventArgs cartLoadCacheEventArgs)
        {
            await RefreshShoppingCartInformationAsync().ConfigureAwait(false);
        }

        #region CONNECTION CONTROLS
        /// <summary>
        /// Starts the base login flow only for a user who is not yet authenticated.
        /// </summary>
        protected override async Task LoginProcessAsync()
        {
            if (IsUserAuthenticated.Equals(false))
                await base.LoginProcessAsync().ConfigureAwait(false);
        }
        #endregion

        /// <summary>
        /// Keeps the tapped product, seeds the entry with its current quantity, and raises
        /// ProductNumericInputTapped with a null sender so the view can open its popup.
        /// </summary>
        private void OpenProductNumericInputPopup(ProductStoreCardDTO product)
        {
            _selectedProduct = product;
            ProductQuantityEntryValue = _selectedProduct.ItemQuantity;

            ProductNumericInputTapped?.Invoke(null, new EventArgs());
        }

        /// <summary>
        /// Requires a prior OpenProductNumericInputPopup. Values of zero or less, or above
        /// MaxQuantity, show an alert and leave the product unchanged. For example, with
        /// MaxQuantity 10, an entry of 12 is rejected and an entry of 3 sets ItemQuantity to 3.
        /// </summary>
        public async Task QuantityEntryAcceptButtonAsync()
        {
            if (ProductQuantityEntryValue <= 0)
            {
                await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle, string.Format(AppResources.ShoppingCart_MinQuantity_ValidationMessage, "0"));
                return;
            }

            if (ProductQuantityEntryValue > _selectedProduct.ProductStoreInformation.MaxQuantity)
            {
                await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle, string.Format(AppResources.ShoppingCart_MaxQuantity_ValidationMessage, _selectedProduct.ProductStoreInformation.MaxQuantity));
                return;
            }

            _selectedProduct.ItemQuantity = ProductQuantityEntryValue;
        }

        /// <summary>
        /// Drops the selection; the entered value is left as it is.
        /// </summary>
        public void QuantityEntryCancelButton()
        {
            _selectedProduct = null;
        }

        /// <summary>
        /// Raised only by OpenProductNumericInputPopup.
        /// </summary>
        public event EventHandler ProductNumericInputTapped;

        public ICommand LoadingCommand { get; }
        public ICommand RefreshCommand { get; }
        public ICommand OpenProductNumericInputPopupCommand { get; }

        /// <summary>
        /// Set by the CartEmptied handler and cleared after OnViewAppearingAsync reloads products.
        /// </summary>
        public bool WasCartEmptied
        {
            get => _wasCartEmptied;
            set => SetProperty(ref _wasCartEmptied, value);
        }

        /// <summary>
        /// Quantity shown in the numeric popup, bound two-way through SetProperty.
        /// </summary>
        public double ProductQuantityEntryValue
        {
            get => _productQuantityEntryValue;
            set => SetProperty(ref _productQuantityEntryValue, value);
        }
    }

}
