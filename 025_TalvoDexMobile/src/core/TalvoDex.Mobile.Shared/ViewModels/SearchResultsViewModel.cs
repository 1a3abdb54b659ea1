/*
 * Drives a product search results screen whose behaviour depends on NavigationOptions.SearchType:
 * a free-text search over the whole store, a category listing, the customer's own products, or a
 * category listing that also allows searching. Each load path asks _productCatalogModel for a
 * ProductCatalogResponse and copies its cards, user messages and amount lines into the bound
 * collections. Fresh loads reset the model's page index first, and GetNextPage appends later
 * pages. Navigation parameters, view appearance, filter and sort popups, cart events, and
 * branch-office or address changes all funnel into these loaders. A quantity popup flow keeps one
 * selected card between OpenProductNumericInputPopup and the accept or cancel call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Models;
using TalvoDex.Mobile.Shared.Resources;
using Evmeria.Core.Configuration;
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using Evmeria.Core.Patterns;
using Evmeria.Core.Shared;
using Telerik.Maui.Controls.Compatibility;
using IBranchOfficeService = TalvoDex.Core.FrontOffice.Interfaces.IBranchOfficeService;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    /// <summary>
    /// Builds on StoreViewModelBase, which provides the shared collections, services and popup
    /// flags used here. This class adds the search-specific loading for each SearchType and the
    /// overrides that reload or re-navigate after filters, sorting and department navigation.
    /// </summary>
    internal class SearchResultsViewModel : StoreViewModelBase
    {
        /// <summary>
        /// Search text actually sent to the name query and to paging. It is kept apart from the
        /// bound SearchProduct, so editing the search bar does not change what GetNextPage queries
        /// until the search command copies the text here.
        /// </summary>
        private string _backedSearchProduct;
        /// <summary>
        /// Origin of the navigation, passed with every search to TrackSearch.
        /// </summary>
        private string _backedNavigateFrom;
        /// <summary>
        /// Category queried in the two category modes, copied from NavigationOptions.CategoryId by
        /// LoadProductsAsync. While it is Guid.Empty, LoadProductsFromFilter skips the category
        /// query, and ShowSortProductsAsync treats the view as having no category.
        /// </summary>
        private Guid _backedCategoryId;
        /// <summary>
        /// Busy flag used only by the branch-office and address handlers, which give
        /// ExcecuteFuncAsync a setter and a getter for it.
        /// </summary>
        private bool _isRefreshingProductsFromChangeAddressOrBranchOffice;
        /// <summary>
        /// Backing field for HideMyProductsControl, which LoadProductsAsync sets to true in
        /// MyProductsWithSearch mode.
        /// </summary>
        private bool _hideMyProductsControl;

        /// <summary>
        /// Card whose quantity popup is open. OpenProductNumericInputPopup sets it and
        /// QuantityEntryCancelButton clears it. QuantityEntryAcceptButtonAsync reads its members
        /// directly, so accept must follow an open.
        /// </summary>
        private ProductStoreCardDTO _selectedProduct;
        /// <summary>
        /// Quantity being edited in the popup. It is seeded from the card's current ItemQuantity.
        /// </summary>
        private double _productQuantityEntryValue;

        /// <summary>
        /// Loads the next page and appends it to ProductCards.
        /// </summary>
        public ICommand LoadingCommand { get; }
        /// <summary>
        /// Reloads the current mode from the first page.
        /// </summary>
        public ICommand RefreshCommand { get; }
        public ICommand OpenProductNumericInputPopupCommand { get; }

        /// <summary>
        /// Forwards every service to the base class, then builds the commands. It subscribes to the
        /// cart service's events and to CustomerHelper's branch-office and address events, so
        /// loaded cards keep following those changes.
        /// </summary>
        public SearchResultsViewModel(
            IShoppingCartService shoppingCartService,
            IFavoriteListModel favoriteListModel,
            IProductCatalogModel productCatalogModel,
            IApplicationMonitoringService applicationMonitoringService,
            ICustomerAddressService customerAddressService,
            ICustomerCacheService customerCacheService,
            ISecurityService securityService,
            IInventoryService inventoryService,
            IAccountCacheService accountCacheService,
            IGeographicLocationService geographicLocationService,
            IBranchOfficeService branchOfficeService,
            ICustomerNotificationService customerNotificationService,
            IStrategyService strategyService,
            ICouponsService couponsService) : base(shoppingCartService,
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
            // Only AllProducts mode searches in place. The other three modes open a new results
            // view in AllProducts mode with the typed text, which keeps searching on the
            // whole-store behaviour.
            SearchProductCommand = new Command(async () =>
            {
                //Este bloque de if aplica si el usuario se encuentra en la vista por busqueda y puede digitar sobre el barra de busqueda
                // y se encuentra en las demás busquedas que no sean 'Toda la tienda'. Se esta respetando emplear el funcionamiento por 'Toda la Tienda'
                // por eso se evalua con este if
                if (NavigationOptions.SearchType.Equals(SearchType.CategoryNoSearch)
                    || NavigationOptions.SearchType.Equals(SearchType.MyProductsWithSearch)
                    || NavigationOptions.SearchType.Equals(SearchType.CategoryAndNotCategoryProductsWithSearch))
                {
                    await ExcecuteFuncAsync(async () =>
                    {
                        //Cuando el usuario se encuentra en la vista de 'Mis Productos', 'Departamentos Con Categoria Padre' 'Vista Por Categorias'
                        //se genera como si navegara a la vista de 'Toda la Tienda': SearchType -> AllProducts.
                        await _navigationService.NavigateToAsync(ViewNames.SearchResultsView, new NavigationParameters
                        {
                            { Variables.SearchValue, SearchProduct },
                            { Variables.SearchType, SearchType.AllProducts},
                            { Variables.NavigationOptions, NavigationOptions.SetPropery(x => x.SearchType = SearchType.AllProducts) }
                        });
                    });

                    // Stops here so the current category or my-products listing is not replaced by
                    // name results.
                    return;
                }

                //Cuando el usuario se encuentra en la vista por busqueda y puede digitar sobre el barra de busqueda.
                _backedSearchProduct = SearchProduct;
                // Starts the new query at the first page, not at the page reached by the previous
                // query.
                _productCatalogModel.ResetPageIndex();
                await SearchProducts().ConfigureAwait(false);
            });

            LoadingCommand = new Command(async () => { await GetNextPage().ConfigureAwait(false); });
            RefreshCommand = new Command(async () => { await RefreshProductsAsync().ConfigureAwait(false); });

            // Cart changes must update the quantities shown on the cards and the cart summary.
            _shoppingCartService.ItemCartAdded += ShoppingCartService_ItemCartAdded;
            _shoppingCartService.CartEmptied += ShoppingCartService_CartEmptied;
            _shoppingCartService.CartCacheLoaded += ShoppingCartService_CartCacheLoaded;

            // Both handlers drop the loaded pages and carousel, then reload now or on the next
            // appearance.
            CustomerHelper.BranchOfficeChanged += CustomerHelper_BranchOfficeChanged;
            CustomerHelper.AddressChanged += CustomerHelper_AddressChanged;

            // Receives the tapped card as the command parameter.
            OpenProductNumericInputPopupCommand = new Command<ProductStoreCardDTO>(OpenProductNumericInputPopup);
        }

        /// <summary>
        /// Takes the origin and the search text from the parameters. LoadProductsAsync later writes
        /// that text back into SearchProduct in AllProducts mode. NavigationOptions is read only
        /// after the base call.
        /// </summary>
        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            base.NavigateParameters(navigationParameters);

            _backedNavigateFrom = navigationParameters.NavigateFrom;
            _backedSearchProduct = navigationParameters.GetValue<string>(Variables.SearchValue);
            PlatformOption = NavigationOptions.PlatformOption;
        }

        /// <summary>
        /// False until CartDataLoadingAsync has loaded products once. The branch-office and address
        /// handlers reset it while the view is hidden, so the next appearance reloads.
        /// </summary>
        private bool ProductCollectionFirstLoaded { get; set; }

        /// <summary>
        /// Runs the base appearance logic under the connection exception handler, then prepares the
        /// search control and the first product load concurrently. Products load only while
        /// ProductCollectionFirstLoaded is false.
        /// </summary>
        public override async Task OnViewAppearingAsync()
        {
            await ExcecuteFuncAsync(() =>
            {
                return base.OnViewAppearingAsync();
            }, ExceptionHandlerHelper.HandleConnectionException);

            await Task.WhenAll(SetSearchProductsControlAsync(true), CartDataLoadingAsync());
        }

        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        public override Task OnViewDisappearingAsync()
        {
            return base.OnViewDisappearingAsync();
        }

        /// <summary>
        /// An event handler, hence async void. It clears paging and the model's carousel. It then
        /// either reloads at once when the view is shown or defers the reload. Example: the branch
        /// is changed on another screen, so ViewDisplayed is false and the flag becomes false; on
        /// return, OnViewAppearingAsync reaches CartDataLoadingAsync and loads the products again.
        /// </summary>
        private async void CustomerHelper_BranchOfficeChanged(BranchOfficeChangedArgs branchOfficeChangedArgs)
        {
            await ExcecuteFuncAsync(async () =>
            {
                _productCatalogModel.ResetPageIndex();

                _productCatalogModel.CarouselProducts = new ProductsCarouselUICollection();

                if (ViewDisplayed)
                {
                    await LoadProductsAsync().ConfigureAwait(false);
                }
                else
                {
                    ProductCollectionFirstLoaded = false;
                }
            }, (busy) => _isRefreshingProductsFromChangeAddressOrBranchOffice = busy, () => _isRefreshingProductsFromChangeAddressOrBranchOffice);
        }

        /// <summary>
        /// Same sequence as the branch-office handler, triggered by a delivery address change and
        /// sharing the same busy flag.
        /// </summary>
        private async void CustomerHelper_AddressChanged(AddressChangedArgs addressChangedArgs)
        {
            await ExcecuteFuncAsync(async () =>
            {
                _productCatalogModel.ResetPageIndex();

                _productCatalogModel.CarouselProducts = new ProductsCarouselUICollection();

                if (ViewDisplayed)
                {
                    await LoadProductsAsync().ConfigureAwait(false);
                }
                else
                {
                    ProductCollectionFirstLoaded = false;
                }
            }, (busy) => _isRefreshingProductsFromChangeAddressOrBranchOffice = busy, () => _isRefreshingProductsFromChangeAddressOrBranchOffice);
        }

        /// <summary>
        /// IsRefreshing is cleared before the reload starts rather than after it. Paging and the
        /// carousel are reset, so the reload starts from page one.
        /// </summary>
        private async Task RefreshProductsAsync()
        {
            IsRefreshing = false;
            _productCatalogModel.ResetPageIndex();
            _productCatalogModel.CarouselProducts = new ProductsCarouselUICollection();

            await LoadProductsAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Chooses the loader and the header state from SearchType; any other value loads nothing.
        /// The two category modes behave the same here. AllProducts and MyProductsWithSearch hide
        /// the banner, and the category modes leave it to LoadBannerInformationAsync.
        /// </summary>
        private async Task LoadProductsAsync()
        {
            switch (NavigationOptions.SearchType)
            {
                case SearchType.AllProducts:
                    BannerVisible = false;
                    IsVisibleCategoriesFilterSection = true;
                    IsVisibleHigherDiscountPercentage = true;
                    // Goes through the SearchProduct setter, so with stored text "leche" the title
                    // becomes "Resultados para leche".
                    SearchProduct = _backedSearchProduct;
                    await SearchProducts().ConfigureAwait(false);
                    break;

                case SearchType.CategoryNoSearch:
                    IsVisibleCategoriesFilterSection = false;
                    IsVisibleHigherDiscountPercentage = false;
                    // The category name from navigation serves both as the page title and as
                    // CategoryName.
                    Title = CategoryName = NavigationOptions.CategoryName;
                    _backedCategoryId = NavigationOptions.CategoryId;
                    await LoadProductsByCategory().ConfigureAwait(false);
                    break;

                case SearchType.MyProductsWithSearch:
                    BannerVisible = false;
                    IsVisibleCategoriesFilterSection = true;
                    IsVisibleHigherDiscountPercentage = true;
                    // Only this mode sets HideMyProductsControl, so it stays false in the other
                    // modes.
                    HideMyProductsControl = true;
                    Title = AppResources.MyProducts_TitleText;

                    await LoadMyProducts().ConfigureAwait(false);
                    break;

                case SearchType.CategoryAndNotCategoryProductsWithSearch:
                    IsVisibleCategoriesFilterSection = false;
                    IsVisibleHigherDiscountPercentage = false;
                    Title = CategoryName = NavigationOptions.CategoryName;
                    _backedCategoryId = NavigationOptions.CategoryId;
                    await LoadProductsByCategory().ConfigureAwait(false);
                    break;
            }
        }

        /// <summary>
        /// The filter hierarchy is reloaded when any of the three lists is missing or when nothing
        /// is selected in any of them. When at least one option is selected, the existing lists are
        /// kept so the user's choices survive. If LoadFilterHierarchyData returns false, the base
        /// method is not called.
        /// </summary>
        protected override async Task VisibleOptionForFiltersAsync()
        {
            IsVisibleInCategory = true;

            if (Manufacturers is null || Classifications is null || ProductBrands is null)
            {
                if (LoadFilterHierarchyData().Equals(false))
                {
                    return;
                }
            }
            else
            {
                // The list named categories is built from Manufacturers.
                List<Guid?> categories = Manufacturers.Where(x => x.IsSelected).Select(y => (Guid?)y.Id).ToList();
                List<Guid?> classifications = Classifications.Where(x => x.IsSelected).Select(y => (Guid?)y.Id).ToList();
                List<Guid?> brands = ProductBrands.Where(x => x.IsSelected).Select(y => (Guid?)y.Id).ToList();

                if (categories.Count == 0 && classifications.Count == 0 && brands.Count == 0)
                {
                    if (LoadFilterHierarchyData().Equals(false))
                    {
                        return;
                    }
                }
            }

            await base.VisibleOptionForFiltersAsync();
        }

        /// <summary>
        /// Reloads with the found-count message only when the base filter step returns true. It
        /// returns true in every case.
        /// </summary>
        protected override async Task<bool> FilterProducts()
        {
            if (await base.FilterProducts())
            {
                await LoadProductsFromFilter(true).ConfigureAwait(false);
            }

            return true;
        }

        /// <summary>
        /// async void: the base clears the filter state, then the current mode reloads without the
        /// count message.
        /// </summary>
        protected override async void ClearFilter()
        {
            base.ClearFilter();

            await LoadProductsFromFilter(false).ConfigureAwait(false);
        }

        /// <summary>
        /// ClearFilter is async void, so its reload is still running when the popup closes and the
        /// base method runs.
        /// </summary>
        protected override void ClearFilterOptionsSelected()
        {
            ClearFilter();
            IsPopupFilterOpen = false;
            base.ClearFilterOptionsSelected();
        }

        /// <summary>
        /// Copies the distributor and source values into the shared query, records the search, and
        /// queries by name. A null response shows an error and leaves the current cards. An empty
        /// result clears the cards and says nothing was found. Otherwise filter sections are
        /// replaced only when the response has them. The messages and amount lines are updated, and
        /// after a one-second pause the cards are replaced and the item-changed subscription is
        /// renewed. Exceptions go to HandleConnectionException.
        /// </summary>
        private Task SearchProducts()
        {
            return ExcecuteFuncAsync(async () =>
            {
                ProductQueryFilterAndSort.DistributorReferenceCode = DistributorReferenceCode;
                ProductQueryFilterAndSort.SourceId = SourceId;
                ProductQueryFilterAndSort.SourceType = SourceType;

                _applicationMonitoringService.TrackSearch(_backedSearchProduct, _backedNavigateFrom);

                ProductCatalogResponse productCatalogResponse = await _productCatalogModel.GetProductsByNameAsync(_backedSearchProduct, ProductQueryFilterAndSort);

                if (productCatalogResponse is null)
                {
                    await LongSnackbarAsync("Ocurrió un error al cargar los productos.").ConfigureAwait(false);
                    return;
                }

                if (productCatalogResponse.ProductCardsUI.Count.Equals(0))
                {
                    ProductCards.Clear();
                    await LongSnackbarAsync("No se encontraron productos.").ConfigureAwait(false);
                    return;
                }

                if (productCatalogResponse.FilterSectionCollection is not null)
                {
                    FilterSectionCollection = productCatalogResponse.FilterSectionCollection;
                }

                ProductNameAmountLines = productCatalogResponse.ProductNameAmountLines;

                UserMessages.Clear();
                // Replaces rather than appends, so only the latest response's messages are shown.
                UserMessages.AddRange(productCatalogResponse.UserMessages);
                HasUserMessages = UserMessages.Any();

                await Task.Delay(1000);

                ProductCards.Clear();
                ProductCards.AddRange(productCatalogResponse.ProductCardsUI);
                // Re-attaches the item-changed handler after the cards were replaced, keeping a
                // single subscription.
                SubscribeToItemChanged();
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// Reloads the current mode from page one with the current filter and sort, without
        /// touching the distributor and source fields or the filter sections. When the search text
        /// is empty or the category id is Guid.Empty, no query runs and the default-constructed
        /// response goes through the same checks. The count message appears only when
        /// showLongToastMessage is true.
        /// </summary>
        private Task LoadProductsFromFilter(bool showLongToastMessage)
        {
            return ExcecuteFuncAsync(async () =>
            {
                _productCatalogModel.ResetPageIndex();
                ProductCatalogResponse productCatalogResponse = new();

                switch (NavigationOptions.SearchType)
                {
                    case SearchType.AllProducts:
                        if (!_backedSearchProduct.IsNullOrEmpty())
                        {
                            productCatalogResponse = await _productCatalogModel.GetProductsByNameAsync(_backedSearchProduct, ProductQueryFilterAndSort);
                        }
                        break;

                    case SearchType.CategoryNoSearch:
                        if (_backedCategoryId != Guid.Empty)
                        {
                            productCatalogResponse = await _productCatalogModel.LoadProductsByCategoryId(_backedCategoryId, ProductQueryFilterAndSort);
                        }
                        break;

                    case SearchType.MyProductsWithSearch:
                        productCatalogResponse = await _productCatalogModel.GetMyProductsAsync(ProductQueryFilterAndSort);
                        break;

                    case SearchType.CategoryAndNotCategoryProductsWithSearch:
                        if (_backedCategoryId != Guid.Empty)
                        {
                            productCatalogResponse = await _productCatalogModel.LoadProductsByCategoryId(_backedCategoryId, ProductQueryFilterAndSort);
                        }
                        break;
                }

                if (productCatalogResponse is null)
                {
                    await LongSnackbarAsync("Ocurrió un error al cargar los productos.").ConfigureAwait(false);
                    return;
                }

                if (productCatalogResponse.ProductCardsUI.Count.Equals(0))
                {
                    ProductCards.Clear();
                    await LongSnackbarAsync("No se encontraron productos.").ConfigureAwait(false);
                    return;
                }

                ProductNameAmountLines = productCatalogResponse.ProductNameAmountLines;

                UserMessages.Clear();
                UserMessages.AddRange(productCatalogResponse.UserMessages);
                HasUserMessages = UserMessages.Any();

                ProductCards.Clear();
                ProductCards.AddRange(productCatalogResponse.ProductCardsUI);
                SubscribeToItemChanged();

                // Both operands are bool, so & gives the same result as &&. Example: 12 cards with
                // showLongToastMessage true shows "Encontramos 12 producto(s).".
                if (productCatalogResponse.ProductCardsUI.Count > 0 & showLongToastMessage)
                {
                    string message = $"Encontramos {productCatalogResponse.ProductCardsUI.Count} producto(s).";
                    await LongSnackbarAsync(message).ConfigureAwait(false);
                }
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// Sets the same query source fields as SearchProducts, then loads the banner and the
        /// category products concurrently. No connection handler is passed to ExcecuteFuncAsync
        /// here, unlike in the other loaders.
        /// </summary>
        private Task LoadProductsByCategory()
        {
            return ExcecuteFuncAsync(async () =>
            {
                ProductQueryFilterAndSort.DistributorReferenceCode = DistributorReferenceCode;
                ProductQueryFilterAndSort.SourceId = SourceId;
                ProductQueryFilterAndSort.SourceType = SourceType;

                await Task.WhenAll(LoadBannerInformationAsync(), LoadCategoryProductsAsync());
            });
        }

        /// <summary>
        /// Appends the next page of the current mode. It returns at once when the model reports no
        /// more pages. The page index is not reset here, so the query continues from the model's
        /// current position. Messages are replaced only when the new page brings any. An empty page
        /// ends the call before TrackScroll.
        /// </summary>
        private Task GetNextPage()
        {
            return ExcecuteFuncAsync(async () =>
            {
                if (!_productCatalogModel.HasMorePages)
                {
                    return;
                }

                ProductCatalogResponse productCatalogResponse = new();

                switch (NavigationOptions.SearchType)
                {
                    case SearchType.AllProducts:
                        productCatalogResponse = await _productCatalogModel.GetProductsByNameAsync(_backedSearchProduct, ProductQueryFilterAndSort);
                        break;

                    case SearchType.CategoryNoSearch:
                        productCatalogResponse = await _productCatalogModel.LoadProductsByCategoryId(_backedCategoryId, ProductQueryFilterAndSort);
                        break;

                    case SearchType.MyProductsWithSearch:
                        productCatalogResponse = await _productCatalogModel.GetMyProductsAsync(ProductQueryFilterAndSort);
                        break;

                    case SearchType.CategoryAndNotCategoryProductsWithSearch:
                        productCatalogResponse = await _productCatalogModel.LoadProductsByCategoryId(_backedCategoryId, ProductQueryFilterAndSort);
                        break;
                }

                if (productCatalogResponse is null)
                {
                    await LongSnackbarAsync("Ocurrió un error al cargar los productos.").ConfigureAwait(false);
                    return;
                }

                // Cards and messages are applied only after a 500 ms pause.
                await Task.Delay(500);

                if (productCatalogResponse.UserMessages.Count > 0)
                {
                    UserMessages.Clear();
                    UserMessages.AddRange(productCatalogResponse.UserMessages);
                    HasUserMessages = UserMessages.Any();
                }

                if (productCatalogResponse.ProductCardsUI.Count > 0)
                {
                    ProductCards.AddRange(productCatalogResponse.ProductCardsUI);
                    SubscribeToItemChanged();
                }
                else
                {
                    return;
                }

                // Reports the model's current page and page count after each page that added
                // cards.
                TrackScroll(_productCatalogModel.CurrentPage, _productCatalogModel.PageCount);
            });
        }

        /// <summary>
        /// The cart summary is refreshed first, then the cards are updated from the added item.
        /// </summary>
        private async void ShoppingCartService_ItemCartAdded(ItemCartAddedEventArgs itemCartAddedEventArgs)
        {
            await RefreshShoppingCartInformationAsync();
            RefreshProductCardsQuantityItemCartAdded(itemCartAddedEventArgs);
        }

        /// <summary>
        /// After the cart is emptied, the cart information is refreshed and the card quantities are
        /// reset.
        /// </summary>
        private async void ShoppingCartService_CartEmptied(CartEmptyEventArgs cartEmptyEventArgs)
        {
            await RefreshShoppingCartInformationAsync();
            RefreshProductCardsQuantityCartEmptied();
        }

        /// <summary>
        /// When the cached cart is loaded, the card quantities are recomputed after the cart
        /// information refresh.
        /// </summary>
        private async void ShoppingCartService_CartCacheLoaded(CartLoadCacheEventArgs cartLoadCacheEventArgs)
        {
            await RefreshShoppingCartInformationAsync();
            await RefreshProductCardsQuantityCartCacheLoaded();
        }

        /// <summary>
        /// Nothing happens, not even the base navigation, when NavigationInformation is null or
        /// DestinyId is Guid.Empty.
        /// </summary>
        protected override async void NavigateToDepartment(ProductStoreCardDTO productCard)
        {
            //Cuando se debe navegar a otro departamento y el usuario se encuentra en vistas reutilizadas como 'SearchResultsView'
            // el navigationstack se muestra inconsistente. Esta función evita este comportamiento limpiando el navigation stack.
            //Por ejemplo: El usuario esta en el departamento de lacteos, navega la vista 'Toda la Tienda' y entra al carta 'Offer Cards / Top Banner',
            // si se navega hacia otro departamento el stack de navegación va a posicionar el departamento de lacteos al frente, 
            // de no limpiarlo el usuario va a encontrar en la parte superior la vista 'Toda la Tienda' y no el departamento al cual se navego.
            if (productCard.NavigationInformation is not null)
            {
                if (!productCard.NavigationInformation.DestinyId.Equals(Guid.Empty))
                {
                    base.NavigateToDepartment(productCard);
                    // The pop to the root runs after a fixed 500 ms pause following the base
                    // navigation call.
                    await Task.Delay(500);
                    await _navigationService.PopToRootAsync();
                }
            }
        }

        /// <summary>
        /// Same navigate, wait 500 ms, pop-to-root sequence as NavigateToDepartment, but with no
        /// check on the id.
        /// </summary>
        protected override async void ProductCardNavigateToDepartment(Guid departmentToNavigateId)
        {
            base.ProductCardNavigateToDepartment(departmentToNavigateId);
            await Task.Delay(500);
            await _navigationService.PopToRootAsync();
        }

        /// <summary>
        /// Same pattern for a group of card navigation information.
        /// </summary>
        protected override async void CardNavigationInformationGroup(CardNavigationInformationDTO cardNavigationInformation)
        {
            base.CardNavigationInformationGroup(cardNavigationInformation);
            await Task.Delay(500);
            await _navigationService.PopToRootAsync();
        }

        /// <summary>
        /// Same flow as SearchProducts, but using the customer's products and leaving the
        /// distributor and source fields as they are. FilterSectionCollection is assigned last and
        /// unconditionally, even when the response has none.
        /// </summary>
        private Task LoadMyProducts()
        {
            return ExcecuteFuncAsync(async () =>
            {
                ProductCatalogResponse productCatalogResponse = await _productCatalogModel.GetMyProductsAsync(ProductQueryFilterAndSort);

                if (productCatalogResponse is null)
                {
                    await LongSnackbarAsync("Ocurrió un error al cargar los productos.").ConfigureAwait(false);
                    return;
                }

                if (productCatalogResponse.ProductCardsUI.Count.Equals(0))
                {
                    ProductCards.Clear();
                    await LongSnackbarAsync("No se encontraron productos.").ConfigureAwait(false);
                    return;
                }

                ProductNameAmountLines = productCatalogResponse.ProductNameAmountLines;

                UserMessages.Clear();
                UserMessages.AddRange(productCatalogResponse.UserMessages);
                HasUserMessages = UserMessages.Any();

                await Task.Delay(1000);

                ProductCards.Clear();
                ProductCards.AddRange(productCatalogResponse.ProductCardsUI);
                SubscribeToItemChanged();

                FilterSectionCollection = productCatalogResponse.FilterSectionCollection;
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// The higher-discount sort is hidden only in CategoryNoSearch mode with a category id set.
        /// The flag is set before GetSortOptionsInSearchView builds the options and before the base
        /// shows them.
        /// </summary>
        protected override async Task ShowSortProductsAsync()
        {
            if (NavigationOptions.SearchType.Equals(SearchType.CategoryNoSearch) && _backedCategoryId != Guid.Empty)
            {
                IsVisibleHigherDiscountPercentage = false;
            }
            else
            {
                IsVisibleHigherDiscountPercentage = true;
            }

            GetSortOptionsInSearchView();
            await base.ShowSortProductsAsync();
        }

        /// <summary>
        /// Acts only when a sort option is in effect. It closes the popup, clears the sort in the
        /// base, then reloads from page one without the count message.
        /// </summary>
        protected override async void ClearSortOptionsSelected()
        {
            if (EffectiveSelectedSortOption is not null)
            {
                IsPopupSortOpen = false;
                base.ClearSortOptionsSelected();
                await LoadProductsFromFilter(false);
            }
        }

        /// <summary>
        /// Removing before adding leaves exactly one handler however often this runs, because
        /// removing a handler that is not attached does nothing.
        /// </summary>
        public void SubscribeToItemChanged()
        {
            ProductCards.ItemChanged -= ProductCards_ItemChanged;
            ProductCards.ItemChanged += ProductCards_ItemChanged;
        }

        /// <summary>
        /// Keeps the tapped card and seeds the entry with its current quantity. It then raises
        /// ProductNumericInputTapped with a null sender so the view can show the popup.
        /// </summary>
        private void OpenProductNumericInputPopup(ProductStoreCardDTO product)
        {
            _selectedProduct = product;
            ProductQuantityEntryValue = _selectedProduct.ItemQuantity;

            ProductNumericInputTapped?.Invoke(null, new EventArgs());
        }

        /// <summary>
        /// Rejects quantities at or below zero and above the card's MaxQuantity with an alert,
        /// leaving the card unchanged. Example: with MaxQuantity 10, entering 12 alerts with 10,
        /// entering 0 alerts with the minimum 0, and entering 3 sets ItemQuantity to 3. The
        /// selection is kept after accepting.
        /// </summary>
        public async Task QuantityEntryAcceptButtonAsync()
        {
            if (ProductQuantityEntryValue <= 0)
            {
                await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle, string.Format(AppResources.ShoppingCart_MinQuantity_ValidationMessage, 0));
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
        /// Only drops the selection; the card keeps its quantity.
        /// </summary>
        public void QuantityEntryCancelButton()
        {
            _selectedProduct = null;
        }

        /// <summary>
        /// Raised by OpenProductNumericInputPopup with a null sender and empty EventArgs.
        /// </summary>
        public event EventHandler ProductNumericInputTapped;

        /// <summary>
        /// Besides storing the text, it rewrites the title in AllProducts mode only. Category and
        /// my-products titles set by LoadProductsAsync are left alone.
        /// </summary>
        public override string SearchProduct
        {
            get
            {
                return _searchProduct;
            }
            set
            {
                SetProperty(ref _searchProduct, value);

                if (NavigationOptions.SearchType.Equals(SearchType.AllProducts)) //Titulo predeterminado que solo aplica cuando la busqueda es por 'Toda la Tienda'.
                {
                    Title = $"Resultados para {value}";
                }
            }
        }

        public bool HideMyProductsControl
        {
            get
            {
                return _hideMyProductsControl;
            }
            set
            {
                SetProperty(ref _hideMyProductsControl, value);
            }
        }

        public double ProductQuantityEntryValue
        {
            get
            {
                return _productQuantityEntryValue;
            }
            set
            {
                SetProperty(ref _productQuantityEntryValue, value);
            }
        }

        #region Private Methods

        /// <summary>
        /// Performs the first product load for the view, then marks it done. The flag is set only
        /// after LoadProductsAsync finishes.
        /// </summary>
        private async Task CartDataLoadingAsync()
        {
            if (ProductCollectionFirstLoaded.Equals(false))
            {
                await LoadProductsAsync().ConfigureAwait(false);
                ProductCollectionFirstLoaded = true;
            }
        }

        /// <summary>
        /// BannerVisible takes the model's result for the category. The model's carousel items are
        /// copied into a new collection that replaces the bound one, instead of changing the
        /// existing instance.
        /// </summary>
        private async Task LoadBannerInformationAsync()
        {
            BannerVisible = await _productCatalogModel.LoadBannerProductsByCategoryIdAsync(_backedCategoryId);

            ProductsCarouselUICollection carouselProductCollection = new();
            foreach (BannerPopUpInformationDTO carouselProduct in _productCatalogModel.CarouselProducts)
            {
                carouselProductCollection.Add(carouselProduct);
            }
            CarouselProducts = carouselProductCollection;
        }

        /// <summary>
        /// Runs inside LoadProductsByCategory's wrapper. Unlike the other loaders, it updates the
        /// filter sections before the empty check, so they refresh even when the category has no
        /// products. It has no pause before replacing the cards.
        /// </summary>
        private async Task LoadCategoryProductsAsync()
        {
            ProductCatalogResponse productCatalogResponse = await _productCatalogModel.LoadProductsByCategoryId(_backedCategoryId, ProductQueryFilterAndSort);

            if (productCatalogResponse is null)
            {
                await LongSnackbarAsync("Ocurrió un error al cargar los productos.").ConfigureAwait(false);
                return;
            }

            if (productCatalogResponse.FilterSectionCollection is not null)
            {
                FilterSectionCollection = productCatalogResponse.FilterSectionCollection;
            }

            if (productCatalogResponse.ProductCardsUI.Count.Equals(0))
            {
                ProductCards.Clear();
                await LongSnackbarAsync("No se encontraron productos.").ConfigureAwait(false);
                return;
            }

            ProductNameAmountLines = productCatalogResponse.ProductNameAmountLines;

            UserMessages.Clear();
            UserMessages.AddRange(productCatalogResponse.UserMessages);
            HasUserMessages = UserMessages.Any();

            ProductCards.Clear();
            ProductCards.AddRange(productCatalogResponse.ProductCardsUI);
            SubscribeToItemChanged();
        }
        #endregion
    }
}
