/*
 * Backs the shopping cart screen. LoadShoppingCartItemsAsync loads the cart cache, reads the cart
 * from the cart service and maps each order item DTO into an OrderItemUI in Items. Assigning Items
 * raises PropertyChanged, and the view model's own handler then runs UpdateShoppingInfoAsync. That
 * method sets the empty-state flag, groups items by distributor into ShoppingCartCollection,
 * updates the title, refreshes cart information and rebuilds the user messages. Quantity edits on
 * an item, from its binding or from the numeric popup, reach AddItemToShoppinCartAsync through
 * Item_PropertyChanged, which sends the quantity to the cart service and rebuilds Items. Checkout
 * runs a chain of guards (unregistered user, missing customer, sold-out items, locked or
 * address-less customer) before it opens the checkout addresses view.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Mapper;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Models;
using System;
using System.Collections.Generic;
using TalvoDex.Mobile.Services.Helpers;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Evmeria.Core.Extensions;
using TalvoDex.Mobile.Shared.Resources;
using Evmeria.Core.Patterns;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Mobile.Core.Enums;
using Evmeria.Mobile.Core.Interfaces;
using Evmeria.Core.Api;
using Microsoft.Maui.Storage;
using Evmeria.Core.Mvvm;
using Evmeria.Core.Shared;
using TalvoDex.Mobile.Services.Constants;
using Environment = System.Environment;
using ImageSource = Microsoft.Maui.Controls.ImageSource;
using Microsoft.Maui.Devices;
using IBranchOfficeService = TalvoDex.Core.FrontOffice.Interfaces.IBranchOfficeService;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    /// <summary>
    /// Shopping cart view model built on StoreViewModelBase; most services, including the cart
    /// service, navigation and alerts, come from the base class, and only three extra services are
    /// held here.
    /// </summary>
    internal class ShoppingCartViewModel : StoreViewModelBase
    {
        #region [ Internal Services ]

        /// <summary>
        /// Asked during checkout whether a locked customer may still buy; see
        /// ValidateCustomerBlocked.
        /// </summary>
        private readonly ICustomerInvoicePaymentHeaderService _customerInvoicePaymentHeaderService;
        /// <summary>
        /// Supplies the gift bonus value and its formatted text shown in the cart.
        /// </summary>
        private readonly ICustomerGiftBonusService _customerGiftBonusService;
        /// <summary>
        /// Only used to load the cart cache before the cart items are read.
        /// </summary>
        private readonly IShoppingCartCacheService _shoppingCartCacheService;

        #endregion

        #region [ Binding Commands ]

        /// <summary>
        /// Confirms and clears the whole cart, or offers to return to the catalog when the cart is
        /// already empty.
        /// </summary>
        public ICommand EmptyCartCommand { get; }
        public ICommand DeleteProductCommand { get; }
        public ICommand ProcessToCheckoutCommand { get; }
        /// <summary>
        /// Opens the marking list for an item; marking views send messages back that make the cart
        /// reload.
        /// </summary>
        public ICommand MarkingProductCommand { get; }
        public ICommand KitProductCommand { get; }
        /// <summary>
        /// Opens the numeric quantity popup for an item by raising ProductNumericInputTapped.
        /// </summary>
        public ICommand OpenProductNumericInputPopupCommand { get; }

        #endregion

        #region [ Global Variables ]

        /// <summary>
        /// Read once when the view model is created; checkout compares it with CategoryList to
        /// decide whether the sign-up prompts apply.
        /// </summary>
        private readonly StartupViewEnum StartupView = AppSettingsHelper.StartupViewSetting;

        #endregion

        #region [ Observable properties ]



        /// <summary>
        /// Set only by UpdateShoppingInfoAsync, from whether Items has zero entries.
        /// </summary>
        private bool _isEmptyCart;

        public bool IsEmptyCart
        { get { return _isEmptyCart; } set { this.SetProperty<bool>(ref _isEmptyCart, value); } }

        /// <summary>
        /// Reset to its defaults when the view model is built and again whenever the cart service
        /// reports the cart was emptied.
        /// </summary>
        public EmptyCartInfoUI EmptyCartInfo { get; } = new EmptyCartInfoUI();

        /// <summary>
        /// Items grouped by distributor for display; UpdateShoppingInfoAsync either replaces this
        /// instance or clears and refills it, depending on _refreshShoppingCartCollection.
        /// </summary>
        private ShoppingCartModelCollection _shoppingCartCollection = new ShoppingCartModelCollection();
        public ShoppingCartModelCollection ShoppingCartCollection
        { get { return _shoppingCartCollection; } set { this.SetProperty<ShoppingCartModelCollection>(ref _shoppingCartCollection, value); } }

        /// <summary>
        /// Flat list of cart lines. Only assigning a new collection to Items raises PropertyChanged
        /// for "Items" and so runs UpdateShoppingInfoAsync; adding to or removing from the existing
        /// collection does not.
        /// </summary>
        private OrderItemUICollection _items = new OrderItemUICollection();

        public OrderItemUICollection Items
        { get { return _items; } set { this.SetProperty<OrderItemUICollection>(ref _items, value); } }

        #region [ Customer Gift Bonus ]

        /// <summary>
        /// True only when the gift bonus service returns a value greater than zero.
        /// </summary>
        private bool _showGiftBonusControl;

        public bool ShowGiftBonusControl
        { get { return _showGiftBonusControl; } set { this.SetProperty<bool>(ref _showGiftBonusControl, value); } }

        /// <summary>
        /// Formatted gift bonus message, or an empty string when there is no bonus.
        /// </summary>
        private string _giftBonusText;

        public string GiftBonusText
        { get { return _giftBonusText; } set { this.SetProperty<string>(ref _giftBonusText, value); } }

        #endregion

        #endregion

        #region [ Activity Indecator Valriable business ]
        /// <summary>
        /// Busy flags handed to ExcecuteFuncAsync as a setter and getter pair, one for loading
        /// items and one for loading the gift bonus.
        /// </summary>
        private bool _isProcessingShoppingCartItems;
        private bool _isProcessingCustomerGiftBonus;

        /// <summary>
        /// Set to true by DeleteProduct before a removal. The next UpdateShoppingInfoAsync reads
        /// it, builds a new ShoppingCartCollection instance instead of clearing the old one, and
        /// then resets it to false.
        /// </summary>
        private bool _refreshShoppingCartCollection;

        #endregion

        #region [ Variable Popup Product Quantity Entry ]

        /// <summary>
        /// Raised with a null sender when the numeric quantity popup should open; the popup then
        /// uses QuantityEntryAcceptButtonAsync or QuantityEntryCancelButton.
        /// </summary>
        public event EventHandler ProductNumericInputTapped;

        /// <summary>
        /// The line being edited in the numeric popup; set when the popup opens and set to null on
        /// cancel.
        /// </summary>
        private OrderItemUI _selectedOrderItem;

        private double _productQuantityEntryValue;
        /// <summary>
        /// Bound to the popup entry; it is seeded from the selected item's ItemQuantity and checked
        /// against 0 and MaxQuantity on accept.
        /// </summary>
        public double ProductQuantityEntryValue
        {
            get => _productQuantityEntryValue;
            set => this.SetProperty(ref _productQuantityEntryValue, value);
        }

        #endregion

        #region [ Constructor ]

        /// <summary>
        /// Passes fourteen services on to the base class and keeps three. It then wires the
        /// commands, the cart-emptied and self PropertyChanged handlers, and the marking message
        /// subscriptions, and sets the empty-state defaults.
        /// </summary>
        public ShoppingCartViewModel(
                        IShoppingCartService shoppingCartService,
                        IFavoriteListModel favoriteListModel, 
                        IProductCatalogModel productCatalogModel,
                        ICustomerCacheService customerCacheService,
                        IApplicationMonitoringService applicationMonitoringService,
                        ICustomerAddressService customerAddressService,
                        ISecurityService securityService,
                        ICustomerInvoicePaymentHeaderService customerInvoicePaymentHeaderService,
                        IAccountCacheService accountCacheService,
                        IInventoryService inventoryService,
                        IGeographicLocationService geographicLocationService,
                        IBranchOfficeService branchOfficeService,
                        ICustomerNotificationService customerNotificationService,
                        IStrategyService strategyService,
                        ICustomerGiftBonusService customerGiftBonusService,
                        ICouponsService couponsService,
                        IShoppingCartCacheService shoppingCartCacheService)
                        : base(shoppingCartService,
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
            // These three services are used only by this view model.
            _customerInvoicePaymentHeaderService = customerInvoicePaymentHeaderService;
            _customerGiftBonusService = customerGiftBonusService;
            _shoppingCartCacheService = shoppingCartCacheService;

            // Each async command wraps its method in an async lambda, so exceptions not handled
            // inside the method surface in that lambda.
            EmptyCartCommand = new Command(async () => await EmptyCartAnsync());
            ProcessToCheckoutCommand = new Command(async () => await ProcessToCheckout());
            DeleteProductCommand = new Command<OrderItemUI>(async itemCart => await DeleteProduct(itemCart));
            MarkingProductCommand = new Command<OrderItemUI>(async orderItem => await MarkingProductAsync(orderItem));

            // Events
            _shoppingCartService.CartEmptied += _shoppingCartService_CartEmptied;
            // Listening to its own PropertyChanged makes any new Items collection rebuild the
            // groups, title and messages through UpdateShoppingInfoAsync.
            this.PropertyChanged += ShoppingCartViewModel_PropertyChanged;

            #region [ Empty State Messages ]

            // Gives the empty-state panel its default content before any cart data is loaded.
            EmptyCartInfo.SetDefaults();

            #endregion

            // After a marking is created, edited or listed, the cart reloads so that each item's
            // IsMarked flag is computed again from the cart's marking purchases.
            MessagingCenter.Subscribe<MarkingViewModel>(this, ViewNames.MarkingView, async sender =>
            {
                await ExcecuteFuncAsync(LoadShoppingCartItemsAsync);
            });

            // Same reload as above, triggered by the marking edit view.
            MessagingCenter.Subscribe<MarkingEditViewModel>(this, ViewNames.MarkingEditView, async sender =>
            {
                await ExcecuteFuncAsync(LoadShoppingCartItemsAsync);
            });

            // Same reload again, triggered by the marking list view.
            MessagingCenter.Subscribe<MarkingListViewModel>(this, ViewNames.MarkingListView, async sender =>
            {
                await ExcecuteFuncAsync(LoadShoppingCartItemsAsync);
            });

            // Opens the kit editor for a kit line in the cart.
            KitProductCommand = new Command<OrderItemUI>(async (orderItem) => await KitProductAsync(orderItem));
            // Not async: it only records the selected line and raises the popup event.
            OpenProductNumericInputPopupCommand = new Command<OrderItemUI>(OpenProductNumericInputPopup);
        }

        #endregion

        #region [ Override ]

        /// <summary>
        /// Loads the shopping cart data
        /// </summary>
        public override async Task OnViewAppearingAsync()
        {
            // Base appearing logic runs first, with connection errors sent to the shared
            // connection handler.
            await ExcecuteFuncAsync(async () => await base.OnViewAppearingAsync(),
                                    ExceptionHandlerHelper.HandleConnectionException);

            // Clears the marking quantity error flag on every appearance;
            // AddItemToShoppinCartAsync sets it to "true" only when a quantity is lowered below
            // the marked units.
            await SecureStorage.SetAsync("IsMarkingQuantityError", "false");

            // The customer address is refreshed before the items are loaded, and both run in
            // sequence inside one wrapper.
            await ExcecuteFuncAsync(async () =>
            {
                await RefreshCustomerAddressInShoppingCart();
                await LoadShoppingCartItemsAsync();
            });

            // Calling the three async methods while building the array starts them at once, so
            // tracking, gift bonus loading and the cart information refresh run concurrently.
            Task[] taskCollection = new Task[]
            {
                TrackViewShoppingCart(),
                GetCustomerGiftBonusAsync(),
                RefreshShoppingCartInformationAsync()
            };

            // Waits for all three; the wrapper receives the combined task, so a failure in any of
            // them surfaces here.
            await ExcecuteFuncAsync(async () => await Task.WhenAll(taskCollection));
        }

        #endregion

        #region [ Public Methods ]

        /// <summary>
        /// Loads the shopping cart items
        /// </summary>
        public Task LoadShoppingCartItemsAsync()
        {
            // Three cases. If the cart is empty but Items still has lines, a new empty collection
            // is assigned, which triggers the update. If the cart has lines, all lines are rebuilt
            // and assigned once. If both are empty, nothing is assigned, so the update is called
            // directly.
            return ExcecuteFuncAsync(async () =>
            {
                // The cart cache is loaded before the cart is read so that GetShoppingCartAsync
                // sees the cached contents.
                await LoadCacheCartAsync();

                OrderItemCollectionDTO shoppingCartItemCollection = (await GetShoppingCartAsync()).Items;

                // Example: the cart has 0 lines and the screen still shows 2. Items becomes empty
                // and the PropertyChanged handler updates the empty state and title.
                if (shoppingCartItemCollection.Count.Equals(0) && Items.Any())
                {
                    Items = new OrderItemUICollection();
                    return;
                }

                // Lines are built one at a time, because each build awaits the cart for marking
                // data, and they are gathered into a list first.
                if (shoppingCartItemCollection.Count > 0)
                {
                    List<OrderItemUI> cartItemsFromCache = new List<OrderItemUI>();

                    foreach (var orderItemDTO in shoppingCartItemCollection)
                    {
                        var orderItemUI = await BuildItemCartAsync(orderItemDTO);
                        cartItemsFromCache.Add(orderItemUI);
                    }

                    // Filling a new collection and assigning it once raises a single "Items"
                    // change instead of one per line.
                    var items = new OrderItemUICollection();
                    foreach (OrderItemUI orderItemUI in cartItemsFromCache)
                    {
                        items.Add(orderItemUI);
                    }

                    Items = items;
                }
                else
                {
                    // With no lines on either side Items is never reassigned, so this call is what
                    // still sets IsEmptyCart, the title and the messages.
                    await UpdateShoppingInfoAsync();
                }
            }, isBusy => { _isProcessingShoppingCartItems = isBusy; }, () => _isProcessingShoppingCartItems);
        }

        /// <summary>
        /// Loads the shopping cart cache.
        /// </summary>
        private async Task LoadCacheCartAsync()
        {
            // Delegates to the cache service; it is awaited before any cart read in
            // LoadShoppingCartItemsAsync.
            await _shoppingCartCacheService.LoadShoppingCartCacheAsync();
        }

        /// <summary>
        /// Proceed to payment
        /// </summary>
        public async Task ProcessToCheckout()
        {
            // The runtime type name is passed to the modal navigations below as the originating
            // view model.
            var derivedViewModel = this.GetType();

            var customer = _customerCacheService.Get();

            var startupView = StartupView;

            // In category-list startup with the sign-up feature on, an anonymous user is offered
            // the billing-info modal, and checkout stops whether or not they accept.
            if (startupView.Equals(StartupViewEnum.CategoryList) && FeaturesFlagService.SignUpButton && !IsUserAuthenticated)
            {
                await _deviceCommunicatorService.PopupAlertAsync(
                    AppResources.ShoppingCart_AlertTitle,
                    AppResources.ShoppingCart_UnregisteredUserMesssage,
                    AppResources.AlertButtons_OkButton,
                    AppResources.AlertButtons_CancelButton,
                    AlertType.Two,
                    async () =>
                    {
                        await ExcecuteFuncAsync(async () =>
                        {
                            await _navigationService.NavigateToModalAsync(
                                ViewNames.CompleteBillingInfoView,
                                new NavigationParameters { { Variables.Title, "Mi Registro" } },
                                false,
                                derivedViewModel.Name);
                        });
                    },
                    null);
                return;
            }

            // Without cached customer basic information there is nothing to validate, so checkout
            // stops with a fixed message.
            if (customer is null || customer.BasicInformation is null)
            {
                await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle, "No fue posible validar el usuario, por favor inténtalo nuevamente.");
                return;
            }

            // Sold-out lines are collected before any change so that removing them from Items does
            // not disturb the enumeration.
            var soldOutProducts = Items.Where(i => i.Product.SoldOut).ToList();
            int soldOutProductCount = soldOutProducts.Count;

            // Example: 1 of 3 lines is sold out. After the alert, its quantity is sent back
            // negated to the cart service and the line is removed from Items, which leaves 2
            // lines.
            if (!soldOutProductCount.Equals(0))
            {
                await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle, AppResources.ShoppingCart_SoldOutProductsMessage, AppResources.AlertButtons_OkButton);
                await ExcecuteFuncAsync(async () =>
                {
                    foreach (var item in soldOutProducts)
                    {
                        // Passing the line quantity negated removes that many units from the cart.
                        await ((IShoppingCartService)_shoppingCartService).AddItemAsync(item.Quantity * -1, item.Product.Id);
                        // The 500 ms pause follows only a line that was actually removed from
                        // Items, and an 800 ms pause follows the loop.
                        if (Items.Remove(item))
                        {
                            await Task.Delay(500);
                        }
                    }
                    await Task.Delay(800);
                });
            }

            // If every line was sold out, Items is now empty and checkout stops without a message.
            var itemCount = Items.Count;

            if (itemCount.Equals(0))
            {
                return;
            }

            // Locked customers and customers without addresses need more checks; anyone else goes
            // straight on to checkout.
            if (customer.BasicInformation.IsLocked || customer.Addresses.Count.Equals(0))
            {
                // Asked even for unlocked customers without addresses; a true result lets checkout
                // continue.
                bool isValidateCustomerLocked = await ValidateCustomerBlocked(customer);

                bool isSignup = false;
                // Sign-up only applies in category-list startup with the sign-up feature on, to an
                // unlocked customer with no addresses.
                if (startupView.Equals(StartupViewEnum.CategoryList) && FeaturesFlagService.SignUpButton)
                {
                    isSignup = !customer.BasicInformation.IsLocked && customer.Addresses.Count.Equals(0);
                }

                // Example: a locked customer whom the server does not allow to buy gets the lock
                // warning, whose OK opens the contact URL. A locked customer the server allows
                // passes both branches and reaches checkout.
                if (!isValidateCustomerLocked && !isSignup)
                {
                    await _deviceCommunicatorService.PopupAlertAsync(
                        AppResources.ShoppingCart_AlertTitle,
                        AppResources.ShoppingCart_CustomerLockMessage,
                        AppResources.AlertButtons_OkButton,
                        AppResources.AlertButtons_CancelButton,
                        AlertType.Warning,
                        () => { Browser.OpenAsync(AppSettingsHelper.ContactUrl); });
                    return;
                }
                else if (isSignup)
                {
                    // An unlocked customer without an address in sign-up mode is offered the
                    // billing-info modal, and checkout stops either way.
                    await _deviceCommunicatorService.PopupAlertAsync(
                        AppResources.ShoppingCart_AlertTitle,
                        AppResources.ShoppingCart_WithoutAddressUserMesssage,
                        AppResources.AlertButtons_OkButton,
                        AppResources.AlertButtons_CancelButton,
                        AlertType.Two,
                        async () =>
                        {
                            await ExcecuteFuncAsync(async () =>
                            {
                                await _navigationService.NavigateToModalAsync(
                                    ViewNames.CompleteBillingInfoView,
                                    new NavigationParameters { { Variables.Title, "Completa los datos de facturación" } },
                                    false,
                                    derivedViewModel.Name);
                            });
                        },
                        null);
                    return;
                }
            }

            // The cart is read again and tracked as checkout begins before the addresses view
            // opens.
            await ExcecuteFuncAsync(async () =>
            {
                ShoppingCart order = await GetShoppingCartAsync();
                _applicationMonitoringService.TrackBeginCheckout(order);
                await _navigationService.NavigateToModalAsync(ViewNames.CheckOutAddressesView);
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        #endregion

        #region [ Private Methods ]

        /// <summary>
        /// Reports the current cart to the monitoring service when the view appears.
        /// </summary>
        private async Task TrackViewShoppingCart()
        {
            ShoppingCart orderDTO = await GetShoppingCartAsync();
            _applicationMonitoringService.TrackViewShoppingCart(orderDTO);
        }

        /// <summary>
        /// Event that is fired when the cart has been emptied.
        /// </summary>
        private void _shoppingCartService_CartEmptied(CartEmptyEventArgs cartEmptyEventArgs)
        {
            // Assigning a new collection raises "Items", so the empty state, groups and title
            // update through the PropertyChanged handler.
            Items = new OrderItemUICollection();
            EmptyCartInfo.SetDefaults();
        }

        /// <summary>
        /// Handles the view model PropertyChanged event
        /// </summary>
        private async void ShoppingCartViewModel_PropertyChanged(object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a reassignment of Items triggers the update; changes to any other property are
            // ignored.
            if (e.PropertyName.Equals("Items"))
            {
                await UpdateShoppingInfoAsync();
            }
        }

        /// <summary>
        /// Delete a product from the shopping cart.
        /// </summary>
        private async Task DeleteProduct(OrderItemUI itemCart)
        {
            // Everything after the confirmation runs only when the user accepts. The refresh flag
            // is set before the removal so that the next update replaces ShoppingCartCollection
            // instead of clearing it.
            await ExcecuteFuncAsync(async () =>
            {
                string productName = itemCart.Product.Name;
                await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle, string.Format(AppResources.ShoppingCart_DeleteProductValidationMessage, productName), AppResources.AlertButtons_OkButton, AppResources.AlertButtons_CancelButton, AlertType.Two, async () =>
                {
                    _applicationMonitoringService.TrackRemovingProduct(ViewNames.ShoppingCartView, itemCart.Product);
                    _refreshShoppingCartCollection = true;

                    // Kit lines ("KD") are removed through AddKitAsync with remove set to true,
                    // which shows its own messages and refreshes the cart.
                    if (itemCart.ProductType != null && itemCart.ProductType.Equals("KD"))
                    {
                        await AddKitAsync(itemCart, true);
                        return;
                    }

                    // Sends the line quantity negated so the whole line is removed.
                    var orderChanged = await _shoppingCartService.AddItemAsync(itemCart.Quantity * -1, itemCart.Product.Id);

                    // A message from the server takes priority; the generic delete error is used
                    // only when none is returned.
                    var errorMessage = orderChanged is not null && orderChanged.Message.IsNotNullOrEmpty() ? orderChanged.Message : null;

                    if (orderChanged is null || orderChanged.Successed.Equals(false))
                    {
                        errorMessage ??= string.Format(AppResources.ShoppingCart_DeleteProductErrorMessage, productName);
                        await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle, errorMessage);
                        return;
                    }

                    // Remove marking product
                    var order = await _shoppingCartService.GetAsync();
                    // Drops this product's marking purchases from the cart, recomputes
                    // MarkingValue as the sum of the remaining marking costs and saves the cart.
                    order.MarkingPurchaseCollection.Where(x => x.ProductBranchOfficeId == itemCart.Product.Id).ToList().ForEach(x => order.MarkingPurchaseCollection.Remove(x));
                    order.MarkingValue = order.MarkingPurchaseCollection.Sum(x => x.MarkingCost);
                    await _shoppingCartService.SaveAsync();

                    // On success a server message, if there was one, is shown in the snackbar
                    // instead of the standard success text.
                    errorMessage ??= string.Format(AppResources.ShoppingCart_DeleteProductSuccessMessage, productName);
                    await _deviceCommunicatorService.ShortSnackbarAsync(errorMessage);

                    // Call method to refresh shopping cart
                    await RefreshShoppingCartAsync();
                });
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// Empty shopping cart.
        /// </summary>
        private async Task EmptyCartAnsync()
        {
            // With no lines, the info alert's OK sends a message to the product catalog view.
            // Otherwise the user must confirm before the cart is cleared.
            if (Items.Count.Equals(0))
            {
                await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle,
                                                                AppResources.ShoppingCart_EmptyShoppingCartMessage,
                                                                AppResources.AlertButtons_OkButton,
                                                                AppResources.AlertButtons_CancelButton,
                                                                AlertType.Info,
                                                                () => MessagingCenter.Send(this, ViewNames.ProductCatalogView));
            }
            else
            {
                await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle,
                                                                 AppResources.ShoppingCart_RemoveAllProductMesssage,
                                                                 AppResources.AlertButtons_OkButton,
                                                                 AppResources.AlertButtons_CancelButton,
                                                                 AlertType.Two,
                                                                 async () =>
                                                                 {
                                                                     await ExcecuteFuncAsync(async () =>
                                                                     {
                                                                         // Tracking is awaited before ClearAsync so that the
                                                                         // tracked order still holds the lines being removed.
                                                                         await TrackEmptyCart();
                                                                         await _shoppingCartService.ClearAsync();
                                                                     }, ExceptionHandlerHelper.HandleConnectionException);
                                                                 });
            }
        }

        /// <summary>
        /// Sending track to application monitoring service.
        /// </summary>
        /// <returns>The track async.</returns>
        private async Task TrackEmptyCart()
        {
            // Reads the cart and reports it to the monitoring service with an empty view name and
            // the flag set to true.
            var order = await GetShoppingCartAsync();
            _applicationMonitoringService.TrackRemovingProduct("", order, true);
        }

        /// <summary>
        /// Build OrderItemUI from OrderItemDTO.
        /// </summary>
        /// <returns>The item cart async.</returns>
        /// <param name="orderItemDTO">Order item dto.</param>
        private async Task<OrderItemUI> BuildItemCartAsync(OrderItemDTO orderItemDTO)
        {
            // Each new line gets this view model as its PropertyChanged listener, so later
            // quantity edits are sent to the cart. The cart is fetched once per line to set
            // IsMarked when any marking purchase matches the product id.
            var itemCart = ProductMapper.ToOrderItemUI(orderItemDTO);
            // Item property change
            itemCart.PropertyChanged += Item_PropertyChanged;

            // Get shopping cart
            var shop = await _shoppingCartService.GetAsync();
            // If de producto is in shopping cart marking.
            itemCart.IsMarked = shop.MarkingPurchaseCollection.Where(x => x.ProductBranchOfficeId == orderItemDTO.Product.Id).Any();

            // Copies the store's primary colour onto the line for display.
            itemCart.PrimaryColor = PrimaryColor;
            return itemCart;
        }

        /// <summary>
        /// Handles the itemCart PropertyChanged event
        /// </summary>
        /// When the quantity is modified, the shopping cart is updated.
        private async void Item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only ItemQuantity changes are sent to the cart; all other line property changes are
            // ignored.
            if (e.PropertyName.Equals("ItemQuantity"))
            {
                var item = (OrderItemUI)sender;
                await AddItemToShoppinCartAsync(item);
            }
        }

        /// <summary>
        /// Add item to shopping cart.
        /// </summary>
        /// <returns>The item to shoppin cart async.</returns>
        /// <param name="item">Item.</param>
        public async Task AddItemToShoppinCartAsync(OrderItemUI item)
        {
            // Reads how many units of this product carry markings before it changes the cart.
            // Example: 3 marked units and a new quantity of 2 give 2 < 3, so the flag is set, an
            // alert is shown and the cart is left unchanged.
            await ExcecuteFuncAsync(async () =>
            {
                var order = await _shoppingCartService.GetAsync();
                var markingProducts = order.MarkingPurchaseCollection.Where(x => x.ProductBranchOfficeId == item.Product.Id);

                int markingCount = markingProducts.Sum(x => x.Quantity);

                // The flag is reset before every check so that it only reflects the latest edit.
                await SecureStorage.SetAsync("IsMarkingQuantityError", "false");

                if (item.Quantity < markingCount)
                {
                    await SecureStorage.SetAsync("IsMarkingQuantityError", "true");
                    await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle, $"No es posible disminuir la cantidad del artículo {item.Product.Name} ya que tiene {markingCount} {(markingCount == 1 ? "producto" : "Productos")} con marcación.");
                }
                else
                {
                    // Kit lines ("KD") go through AddKitAsync; other lines pass their full
                    // quantity with the third argument set to true.
                    if (item.ProductType != null && item.ProductType.Equals("KD"))
                    {
                        await AddKitAsync(item);
                        return;
                    }

                    var orderChanged = await _shoppingCartService.AddItemAsync(item.Quantity, item.Product.Id, true);
                    string errorMessage = orderChanged is not null && orderChanged.Message.IsNotNullOrEmpty() ? orderChanged.Message : null;

                    // On failure the server message, or else a generic add error, is shown and
                    // Items is left as it was; on success the lines are rebuilt from the cart.
                    if (orderChanged is null || orderChanged.Successed.Equals(false))
                    {
                        errorMessage ??= string.Format(AppResources.ShoppingCart_AddProductErrorMessage, item.Product.Name);
                        await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle, errorMessage);
                    }
                    else
                    {
                        await RefreshShoppingCartAsync();
                    }
                }

            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// Add kit to shopping cart.
        /// </summary>
        /// <returns>The item to shoppin cart async.</returns>
        /// <param name="orderItem">Item.</param>        
        /// <param name="remove">Itemt remove</param>
        private async Task AddKitAsync(OrderItemUI orderItem, bool @remove = false)
        {
            // Replaces the kit's component list with copies that carry only DynamicKitComponent
            // and Quantity before the kit is sent to the cart.
            var kitComponents = orderItem.KitProduct.KitComponentItems.Select(p => new KitComponentItem
            {
                DynamicKitComponent = p.DynamicKitComponent,
                Quantity = p.Quantity,
            });

            orderItem.KitProduct.KitComponentItems = kitComponents;

            // Example: removing a kit line of 2 sends -2, while an update sends +2.
            var quantity = @remove ? orderItem.Quantity * -1 : orderItem.Quantity;

            // The second-to-last argument is true for updates and false for removals.
            var orderChanged = await _shoppingCartService.AddKitItemAsync(quantity, orderItem.InternalId, orderItem.Product.Id, orderItem.KitProduct, !@remove, false);

            var errorMessage = orderChanged is not null && orderChanged.Message.IsNotNullOrEmpty() ? orderChanged.Message : null;

            // The generic fallback message matches the operation: a delete error for removals, an
            // add error for updates.
            if (orderChanged is null || orderChanged.Successed.Equals(false))
            {

                string genericErrorMessage = @remove ? string.Format(AppResources.ShoppingCart_DeleteProductErrorMessage, orderItem.Product.Name) : string.Format(AppResources.ShoppingCart_AddProductErrorMessage, orderItem.Product.Name);

                errorMessage ??= genericErrorMessage;

                await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle, errorMessage);

                return;
            }

            // Only removals show a snackbar; updates are reflected just by the refresh.
            if (@remove)
            {
                string deleteProductMessage = errorMessage ?? string.Format(AppResources.ShoppingCart_DeleteProductSuccessMessage, orderItem.Product.Name);

                await _deviceCommunicatorService.ShortSnackbarAsync(deleteProductMessage);
            }

            // Rebuilds Items from the cart after any successful kit change.
            await RefreshShoppingCartAsync();
        }

        /// <summary>
        /// Update item data on shopping cart information section.
        /// </summary>
        private async Task UpdateShoppingInfoAsync()
        {
            // Check if the shopping cart is empty.
            IsEmptyCart = Items.Count.Equals(0);

            // Generate ShoppingCartModel collection.
            IEnumerable<ShoppingCartModel> groups = Items.GroupBy(I => I.DistributorName)
                                                        .Select(I => new ShoppingCartModel
                                                        {
                                                            DistributorName = I.Key,
                                                            Items = new OrderItemUICollection(I)
                                                        });

            // Items is grouped by DistributorName, and each group becomes its own
            // ShoppingCartModel. After a deletion a new collection instance is assigned, which
            // raises a change for ShoppingCartCollection itself; otherwise the existing instance
            // is cleared and refilled.
            if (_refreshShoppingCartCollection)
            {
                ShoppingCartModelCollection dummyCollection = new ShoppingCartModelCollection();

                foreach (ShoppingCartModel item in groups)
                    dummyCollection.Add(item);

                ShoppingCartCollection = dummyCollection;

                _refreshShoppingCartCollection = false;
            }
            else
            {
                ShoppingCartCollection.Clear();
                ShoppingCartCollection.AddRange(groups);
            }

            // Example: a cart with TotalItems of 4 shows the cart title followed by " (4)".
            var shoppingCart = await GetShoppingCartAsync();
            Title = $"{AppResources.ShoppingCart_Title} ({shoppingCart.TotalItems})";

            // Cart information is refreshed and the server's user messages are rebuilt after the
            // title.
            await RefreshShoppingCartInformationAsync();
            await ProcessUIMessagesUser();
        }

        /// <summary>
        /// Go to marking product information.
        /// </summary>
        /// <returns>The product async.</returns>
        /// <param name="orderItem">Order item.</param>
        private async Task MarkingProductAsync(OrderItemUI orderItem)
        {
            // Marking needs a signed-in user; otherwise the marking list opens with the selected
            // line as its parameter.
            await ExcecuteFuncAsync(async () =>
            {
                if (!IsUserAuthenticated)
                {
                    await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle, $"Para utilizar la funcionalidad de marcación debes ingresar con tu usuario.");
                }
                else
                {
                    var shop = await _shoppingCartService.GetAsync();
                    var markingCollection = shop.MarkingPurchaseCollection.Where(x => x.ProductBranchOfficeId == orderItem.Product.Id).ToList();

                    await _navigationService.NavigateToModalAsync(
                        ViewNames.MarkingListView,
                        new NavigationParameters { { Variables.SelectedMarkingProduct, orderItem } },
                        false,
                        GetType().Name);
                }
            });
        }

        /// <summary>
        /// Returns false unless the server's response has no errors, reports success and allows
        /// buying. When buying is allowed, the customer is re-synced for the user's branch office
        /// and cached. If that sync fails only its message is shown, and the method still returns
        /// true.
        /// </summary>
        private async Task<bool> ValidateCustomerBlocked(CustomerActiveInformationDTO customer)
        {
            bool enableBuyCustomerBlocked = false;

            await ExcecuteFuncAsync(async () =>
            {
                Response<CustomerInvoicePaymentHeaderResponseDTO> customerInvoicePaymentHeaderResponse = await _customerInvoicePaymentHeaderService.EnableBuyCustomerBlockedAsync(new CustomerInvoicePaymentHeaderSaveChangesRequestDTO());

                if (!customerInvoicePaymentHeaderResponse.Data.HasErrors && customerInvoicePaymentHeaderResponse.Data.Payload.Successful)
                {
                    enableBuyCustomerBlocked = customerInvoicePaymentHeaderResponse.Data.Payload.EnableBuyCustomerBlocked;

                    if (enableBuyCustomerBlocked)
                    {
                        BranchOffice userBranchOffice = await CustomerHelper.GetBranchOfficeAsync();
                        SyncCustomerResponse customerResponse = await _customerCacheService.GetAsync(userBranchOffice.Id);

                        if (customerResponse.Success.Equals(false))
                        {
                            await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle, customerResponse.Message);
                        }
                        else
                        {
                            _customerCacheService.Save(customerResponse.CustomerActiveInformation);
                        }
                    }
                }

            }, ExceptionHandlerHelper.HandleConnectionException);

            return enableBuyCustomerBlocked;
        }

        /// <summary>
        /// A missing customer or basic information passes a null identification to the gift bonus
        /// service.
        /// </summary>
        public Task GetCustomerGiftBonusAsync()
        {
            return ExcecuteFuncAsync(async () =>
            {
                var user = _customerCacheService.Get();

                // ConfigureAwait(false) means the property assignments that follow are not forced
                // back onto the captured context.
                var (customerGiftBonusValue, customerGiftBonusValueFormat) = await _customerGiftBonusService.GetCustomerGiftBonusValue(user?.BasicInformation?.Identification).ConfigureAwait(false);

                // Example: a bonus of 0 hides the control and clears the text; any positive value
                // shows the formatted amount.
                if (customerGiftBonusValue > 0)
                {
                    GiftBonusText = string.Format(AppResources.ShoppingCart_GiftBonusText, customerGiftBonusValueFormat);

                    ShowGiftBonusControl = true;
                }
                else
                {
                    GiftBonusText = string.Empty;

                    ShowGiftBonusControl = false;
                }

            }, isBusy => { _isProcessingCustomerGiftBonus = isBusy; }, () => _isProcessingCustomerGiftBonus);
        }

        /// <summary>
        /// Go to kit product information.
        /// </summary>
        /// <returns>The product async.</returns>
        /// <param name="orderItem">Order item.</param>
        private async Task KitProductAsync(OrderItemUI orderItem)
        {
            // Opens the kit editor in edit mode with the line's current quantity and components.
            await ExcecuteFuncAsync(async () =>
            {
                var productInformationUI = new ProductInformationUI
                {
                    InternalId = orderItem.InternalId,
                    ProductBranchOfficeId = orderItem.Product.Id,
                    Name = orderItem.Product.Name,
                    ItemQuantity = orderItem.ItemQuantity,
                    KitComponentItems = orderItem.KitProduct.KitComponentItems,
                    IsEdit = true,
                };

                await NavigateToProductKitView(productInformationUI);

            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// Performs all operations to refresh shopping cart items.
        /// </summary>
        private async Task RefreshShoppingCartAsync()
        {
            // Same rebuild as LoadShoppingCartItemsAsync, but without loading the cache, without a
            // busy flag, and doing nothing when both the cart and Items are empty.
            OrderItemCollectionDTO shoppingCartItemCollection = (await GetShoppingCartAsync()).Items;

            if (shoppingCartItemCollection.Count.Equals(0) && Items.Any())
            {
                Items = new OrderItemUICollection();

                return;
            }

            // Each rebuilt line is built one after another, and the full set is assigned once so
            // that a single "Items" change triggers the update.
            if (shoppingCartItemCollection.Any())
            {
                List<OrderItemUI> cartItemsFromCache = new List<OrderItemUI>();

                foreach (var orderItemDTO in shoppingCartItemCollection)
                {
                    var orderItemUI = await BuildItemCartAsync(orderItemDTO);
                    cartItemsFromCache.Add(orderItemUI);
                }

                var items = new OrderItemUICollection();
                foreach (OrderItemUI orderItemUI in cartItemsFromCache)
                {
                    items.Add(orderItemUI);
                }

                Items = items;
            }
        }

        #region [ Product numeric input popup ]

        /// <summary>
        /// Must run before accept: it stores the line that QuantityEntryAcceptButtonAsync will
        /// change and seeds the entry value from it.
        /// </summary>
        private void OpenProductNumericInputPopup(OrderItemUI orderItem)
        {
            _selectedOrderItem = orderItem;
            ProductQuantityEntryValue = _selectedOrderItem.ItemQuantity;
            ProductNumericInputTapped?.Invoke(null, new EventArgs());
        }

        public async Task QuantityEntryAcceptButtonAsync()
        {
            // Example: with MaxQuantity 10, entering 0 or 12 shows an alert and leaves the line
            // unchanged, while 5 is accepted.
            if (ProductQuantityEntryValue <= 0)
            {
                await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle, string.Format(AppResources.ShoppingCart_MinQuantity_ValidationMessage, 0));
                return;
            }

            if (ProductQuantityEntryValue > _selectedOrderItem.MaxQuantity)
            {
                await _deviceCommunicatorService.PopupAlertAsync(AppResources.ShoppingCart_AlertTitle, string.Format(AppResources.ShoppingCart_MaxQuantity_ValidationMessage, _selectedOrderItem.MaxQuantity));
                return;
            }

            // Setting ItemQuantity fires the line's PropertyChanged, so Item_PropertyChanged sends
            // the new quantity to the cart.
            _selectedOrderItem.ItemQuantity = ProductQuantityEntryValue;
        }

        public void QuantityEntryCancelButton()
        {
            // Clears the selection without touching the line.
            _selectedOrderItem = null;
        }

        #endregion

        #region [ Process UI messages ]
        /// <summary>
        /// Turns each message from the cart into a UserMessage whose text comes from
        /// GetUserMessageWithWildcard, called with an empty string and the platform newline, and
        /// whose icon follows the message style.
        /// </summary>
        private async Task ProcessUIMessagesUser()
        {
            var orderDTO = await GetShoppingCartAsync();
            var UIMessagesUserCollection = orderDTO.UIMessageUserCollection;

            List<UserMessage> userMessages = new List<UserMessage>();

            foreach (var uiMessageUser in UIMessagesUserCollection)
            {
                var userMessage = new UserMessage
                {
                    Message = uiMessageUser.StoreCartViewMessage.GetUserMessageWithWildcard(string.Empty, Environment.NewLine)
                };

                switch (uiMessageUser.UIMessageStyle)
                {
                    case UIMessageStyleEnum.Warning:
                        userMessage.IconMesssage = ImageSourceHelper.GetImageFromResource("warning.png");
                        break;
                    case UIMessageStyleEnum.Information:
                        userMessage.IconMesssage = ImageSourceHelper.GetImageFromResource("information.png");
                        break;
                    case UIMessageStyleEnum.Error:
                        userMessage.IconMesssage = ImageSourceHelper.GetImageFromResource("error.png");
                        break;
                    case UIMessageStyleEnum.Custom:
                        // A Custom style uses its own IconUrl when one is given and falls back to
                        // the information icon; unknown styles also get the information icon.
                        userMessage.IconMesssage = uiMessageUser.IconUrl.IsNullOrEmpty() ? ImageSourceHelper.GetImageFromResource("information.png") : uiMessageUser.IconUrl;
                        break;
                    default:
                        userMessage.IconMesssage = ImageSourceHelper.GetImageFromResource("information.png");
                        break;
                }

                userMessages.Add(userMessage);
            }

            // The list is fully built before UserMessages is cleared and refilled.
            UserMessages.Clear();
            UserMessages.AddRange(userMessages);
        }

        #endregion
        #endregion
    }
}
