/*
 * Drives the screen where the user builds a dynamic kit from regular and gift components, then
 * adds it to the shopping cart or updates it there. NavigateParameters stores the selected
 * product, and LoadViewInformationAsync must run afterwards to fetch the kit's components from the
 * store cart service and fill both collections. Quantity changes flow into the displayed totals
 * through ProductKitUI_ItemQuantityChanged. Per-component edits go through the numeric input popup
 * and its accept and cancel methods. ValidateKitCommand asks the dynamic kit manager for the kit's
 * maximum quantity and opens the kit popup, and AddKitCommand saves the kit and closes the modal.
 */
using System;
using System.Collections.Generic;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Core.Shared;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Mapper;
using Evmeria.Core.Extensions;
using Microsoft.Maui.Controls;
using TalvoDex.Mobile.Entity;
using Evmeria.Mobile.Core;
using Evmeria.Core.Mvvm;
using Constants = TalvoDex.Mobile.Services.Constants;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class KitProductViewModel : MobileViewModelBase
    {
        #region Events

        /// <summary>
        /// Raised with a null sender after a component is chosen for quantity editing, so the view
        /// can show its numeric input.
        /// </summary>
        public event EventHandler ProductNumericInputTapped;

        #endregion

        #region Fields

        private ProductInformationUI _productInformation;
        private StoreCartDynamicKitInformationDTO _storeCartProductInformation;
        private string _name;
        private string _totalKitValue;
        private string _fixedQuantityItemsSelected;
        private string _optionalQuantityItemsSelected;
        /// <summary>
        /// Upper bound for KitQuantity, taken from the validation response in
        /// ValidateKitInformationAsync.
        /// </summary>
        private int _kitMaxQuantity;
        /// <summary>
        /// Number of whole kits to save; starts at 1 and is cast to int when sent to the cart, so
        /// any fraction is dropped.
        /// </summary>
        private double _kitQuantity = 1;
        private bool _isPopupKitProductOpen;
        /// <summary>
        /// Component whose quantity is being edited; set by OpenProductNumericInputPopup, read by
        /// QuantityEntryAcceptButtonAsync and cleared by QuantityEntryCancelButton.
        /// </summary>
        private ProductKitUI _selectedProductKit;
        /// <summary>
        /// Value typed in the numeric input, checked against the selected component's limits before
        /// it is applied.
        /// </summary>
        private double _productQuantityEntryValue;
        #endregion

        #region Services

        private readonly IInventoryService _inventoryService;
        private readonly IShoppingCartService _shoppingCartService;
        private readonly IDynamicKitManagerService _dynamicKitManagerService;
        private readonly IStoreCartService _storeCartService;

        #endregion

        #region Properties

        /// <summary>
        /// Regular components feed FixedQuantityItemsSelected and gift components feed
        /// OptionalQuantityItemsSelected; both feed TotalKitValue.
        /// </summary>
        public ProductKitUICollection RegularProductKitItems { get; set; } = new ProductKitUICollection();
        public ProductKitUICollection GiftProductKitItems { get; set; } = new ProductKitUICollection();
        /// <summary>
        /// Filled only by GetProductKitInformationAsync, which replaces its content with a single
        /// message when the kit has observations.
        /// </summary>
        public UserMessagesCollection UserMessages { get; set; } = new UserMessagesCollection();

        #endregion

        #region Constructor

        public KitProductViewModel(IInventoryService inventoryService, IShoppingCartService shoppingCartService, IDynamicKitManagerService dynamicKitManagerService, IStoreCartService storeCartService) : base()
        {
            _inventoryService = inventoryService;
            _shoppingCartService = shoppingCartService;
            _dynamicKitManagerService = dynamicKitManagerService;
            _storeCartService = storeCartService;

            Title = AppResources.KitProduct_Title;

            // Subscribes through the ProductKitUI type rather than an instance, so a quantity
            // change reported by any component reaches this parameterless handler, which
            // recomputes all totals.
            ProductKitUI.ItemQuantityChanged += ProductKitUI_ItemQuantityChanged;

            ValidateKitCommand = new Command(async () => await ValidateKitAsync());
            AddKitCommand = new Command(async () => await AddKitAsync());
            ClosePopupKitProductCommand = new Command(() => ClosePopupKitProduct());
            OpenProductNumericInputPopupCommand = new Command<ProductKitUI>((orderItem) => OpenProductNumericInputPopup(orderItem));
        }

        #endregion

        #region ViewModel Methods

        public override async Task OnViewAppearingAsync()
        {
            await base.OnViewAppearingAsync();
        }

        /// <summary>
        /// Relies on NavigateParameters having stored the product first; otherwise the guard in
        /// GetProductKitInformationAsync returns without loading anything.
        /// </summary>
        public async Task LoadViewInformationAsync()
        {
            await GetProductKitInformationAsync();
        }

        /// <summary>
        /// Only stores the product passed under the SelectedProduct key; fetching waits for
        /// LoadViewInformationAsync.
        /// </summary>
        public override async void NavigateParameters(INavigationParameters navigationParameters)
        {
            _productInformation = navigationParameters.GetValue<ProductInformationUI>(Constants.Variables.SelectedProduct);
        }

        #endregion

        #region Methods 

        /// <summary>
        /// Loads the kit description for the stored product and fills both component collections,
        /// running inside ExcecuteFuncAsync with HandleConnectionException as the exception
        /// handler.
        /// </summary>
        private async Task GetProductKitInformationAsync()
        {
            await ExcecuteFuncAsync
            (
                async () =>
                {
                    // With no product or an empty branch office id there is nothing to request, so
                    // the view stays empty.
                    if (_productInformation is null || _productInformation.ProductBranchOfficeId.Equals(Guid.Empty))
                    {
                        return;
                    }

                    Name = _productInformation.Name;

                    // The address is refreshed and saved first, so the cart read next carries the
                    // current CustomerAddressId into the request.
                    await RefreshCustomerAddressInShoppingCart();

                    var shoppingCart = await _shoppingCartService.GetAsync();

                    var request = new StoreCartDynamicKitInformationRequestDTO
                    {
                        ProductBranchOfficeId = _productInformation.ProductBranchOfficeId,
                        CustomerAddressId = shoppingCart.CustomerAddressId
                    };


                    // When editing, the components already chosen for this cart item are sent with
                    // the request, with their quantities and record ids.
                    if (_productInformation.IsEdit)
                    {
                        request.DynamicKit = new StoreItemCartDTO
                        {
                            ProductBranchOfficeId = _productInformation.ProductBranchOfficeId,
                            InternalId = _productInformation.InternalId,
                            Components = _productInformation.KitComponentItems
                                .Select(p => new StoreItemCartBaseDTO
                                {
                                    InternalId = p.DynamicKitComponent.InternalId,
                                    ProductBranchOfficeId = p.DynamicKitComponent.ProductBranchOfficeId,
                                    Quantity = p.Quantity,
                                    RecordId = p.DynamicKitComponent.RecordId
                                }).ToList()
                        };
                    }

                    var response = await _storeCartService.GetDynamicKitInformationAsync(request);

                    // A failed call or an empty entity shows a message built by
                    // GetUserMessageWithWildcard and closes the modal, because the screen has no
                    // kit data to show.
                    if (response.IsValidResponse() is false || response.Data.Payload.Entity is null)
                    {
                        var message = response.GetUserMessageWithWildcard(resultMessage: AppResources.KitProduct_GetInformation_ErrorMessage, delimiter: Environment.NewLine);

                        await _deviceCommunicatorService.PopupAlertAsync(title: Title, message: message);
                        await _navigationService.PopModalAsync();

                        return;
                    }

                    StoreCartProductInformation = response.Data.Payload.Entity;

                    // Observations
                    var observations = StoreCartProductInformation.Observations;

                    // Observations replace any earlier message; when there are none, UserMessages
                    // is left as it was.
                    if (observations.IsNotNullOrEmpty())
                    {
                        var message = new UserMessage
                        {
                            Message = observations,
                            IconMesssage = ImageSourceHelper.GetImageFromResource("information.png")
                        };

                        UserMessages.Clear();
                        UserMessages.Add(message);
                    }

                    // With no components of either kind the method stops here, leaving both
                    // collections and the totals untouched.
                    if (StoreCartProductInformation.RegularComponents.Count.Equals(0) &&
                        StoreCartProductInformation.GiftComponents.Count.Equals(0))
                    {
                        return;
                    }

                    // Is edit product
                    if (_productInformation.IsEdit)
                    {
                        // Edit mode restores the kit count from the cart item and starts each
                        // component at the quantity the response returns; for example, a component
                        // returned with Quantity 3 shows 3.
                        KitQuantity = _productInformation.ItemQuantity;

                        var regular = StoreCartProductInformation.RegularComponents.Select(i => new ProductKitUI(i) { ItemQuantity = i.Quantity });
                        var gift = StoreCartProductInformation.GiftComponents.Select(i => new ProductKitUI(i) { ItemQuantity = i.Quantity });

                        RegularProductKitItems.Clear();
                        RegularProductKitItems.AddRange(regular);

                        GiftProductKitItems.Clear();
                        GiftProductKitItems.AddRange(gift);
                        // Totals are recomputed once, after both collections are filled.
                        ProductKitUI_ItemQuantityChanged();

                    }
                    else
                    {
                        // New kits start each component at its MinQuantity, so a component with
                        // MinQuantity 1 and price 2000 adds 2000 to the initial total.
                        var regular = StoreCartProductInformation.RegularComponents.Select(i => new ProductKitUI(i) { ItemQuantity = i.MinQuantity });
                        var gift = StoreCartProductInformation.GiftComponents.Select(i => new ProductKitUI(i) { ItemQuantity = i.MinQuantity });

                        RegularProductKitItems.Clear();
                        RegularProductKitItems.AddRange(regular);

                        GiftProductKitItems.Clear();
                        GiftProductKitItems.AddRange(gift);
                        ProductKitUI_ItemQuantityChanged();
                    }
                },
                ExceptionHandlerHelper.HandleConnectionException
            );
        }

        /// <summary>
        /// Recomputes the three summary strings from both collections. Prices use the quantity
        /// truncated to int, while the counts sum the raw double quantities. Example: regular items
        /// 1500 x 2 and 800 x 1 plus a gift 0 x 1 give a total of 3800, shown as "$ 3,800" under a
        /// culture that uses commas, with FixedQuantityItemsSelected "3" and
        /// OptionalQuantityItemsSelected "1".
        /// </summary>
        private void ProductKitUI_ItemQuantityChanged()
        {
            var sumRegularPrice = RegularProductKitItems.Sum(item => item.KitInformation.Price * (int)item.ItemQuantity);
            var sumGiftPrice = GiftProductKitItems.Sum(item => item.KitInformation.Price * (int)item.ItemQuantity);

            var totalPrice = sumRegularPrice + sumGiftPrice;

            var sumRegularQuantity = RegularProductKitItems.Sum(item => item.ItemQuantity);
            var sumGiftQuantity = GiftProductKitItems.Sum(item => item.ItemQuantity);

            FixedQuantityItemsSelected = $"{sumRegularQuantity}";
            OptionalQuantityItemsSelected = $"{sumGiftQuantity}";
            TotalKitValue = $"$ {totalPrice:N0}";
        }

        /// <summary>
        /// New products go to AddKitItemAsync with the kit's own InternalId, and edited ones go to
        /// UpdateKitItemAsync with the cart item's InternalId. A failure shows an alert and keeps
        /// the popup and modal open. Success shows a message, closes the popup, waits 500 ms and
        /// pops the modal.
        /// </summary>
        private async Task AddKitAsync()
        {
            await ExcecuteFuncAsync
            (
                async () =>
                {
                    // Regular components come first and gifts second, the same order
                    // ValidateKitInformationAsync uses.
                    var allComponents = new List<ProductKitUI>();

                    allComponents.AddRange(RegularProductKitItems);
                    allComponents.AddRange(GiftProductKitItems);

                    // Deferred query: the KitComponentItem objects are built each time
                    // KitComponentItems is enumerated, reading component quantities at that moment
                    // and truncating them to int.
                    var kitComponents = allComponents.Select(p => new KitComponentItem
                    {
                        DynamicKitComponent = ProductMapper.ToStoreCartDynamicKitComponent(p.KitInformation),
                        Quantity = (int)p.ItemQuantity
                    });

                    var kitProduct = new KitProduct
                    {
                        KitComponentItems = kitComponents,
                        ProductInformation = StoreCartProductInformation
                    };

                    string message;

                    // Is new product
                    if (_productInformation.IsEdit.Equals(false))
                    {
                        var response = await _shoppingCartService
                            .AddKitItemAsync(quantity: (int)KitQuantity, internalId: StoreCartProductInformation.InternalId, productBranchOfficeId: _productInformation.ProductBranchOfficeId, kitProduct: kitProduct);

                        // A non-empty server message is preferred; otherwise a localized fallback
                        // naming the product is used.
                        var errorMessage = response is not null && response.Message.IsNotNullOrEmpty() ? response.Message : null;

                        if (response is null || response.Successed.Equals(false))
                        {
                            var message2 = errorMessage ?? string.Format(AppResources.ShoppingCart_AddProductErrorMessage, Name);

                            await _deviceCommunicatorService.PopupAlertAsync(Title, message2);
                            return;
                        }

                    }

                    // Is edit product
                    else
                    {
                        var response = await _shoppingCartService
                                .UpdateKitItemAsync(quantity: (int)KitQuantity, internalId: _productInformation.InternalId, kitProduct: kitProduct);

                        var errorMessage = response is not null && response.Message.IsNotNullOrEmpty() ? response.Message : null;

                        if (response is null || response.Successed.Equals(false))
                        {
                            var message2 = errorMessage ?? string.Format(AppResources.KitProduct_SaveToShoppingCartErrorMessage, Name); ;

                            await _deviceCommunicatorService.PopupAlertAsync(Title, message2);
                            return;
                        }
                    }

                    // The success text matches the branch taken above: the save wording for edits,
                    // the add wording for new kits.
                    message = _productInformation.IsEdit ? string.Format(AppResources.KitProduct_SaveToShoppingCartSuccessMessage, Name) : string.Format(AppResources.ShoppingCart_AddProductSuccessMessage, Name);

                    await _deviceCommunicatorService.PopupAlertAsync(Title, message);

                    ClosePopupKitProduct();

                    await Task.Delay(500);
                    await _navigationService.PopModalAsync();
                },
                ExceptionHandlerHelper.HandleConnectionException
            );
        }

        /// <summary>
        /// Opens the kit popup only after the service accepts the current selection; on failure the
        /// alert has already been shown inside ValidateKitInformationAsync.
        /// </summary>
        private async Task ValidateKitAsync()
        {
            await ExcecuteFuncAsync
            (
                        async () =>
                {
                    var isValidKitInformation = await ValidateKitInformationAsync();

                    if (isValidKitInformation.Equals(false))
                    {
                        return;
                    }

                    IsPopupKitProductOpen = true;
                },
                ExceptionHandlerHelper.HandleConnectionException
            );
        }

        /// <summary>
        /// Sends the current selection as a one-element DynamicKitCollection and picks the response
        /// entry whose InternalId matches this kit. On a match it stores the maximum on
        /// KitMaxQuantity and StoreCartProductInformation and resets KitQuantity to 1, which
        /// replaces a count restored in edit mode. Otherwise it alerts and returns false.
        /// </summary>
        private async Task<bool> ValidateKitInformationAsync()
        {
            var success = false;

            var dynamicKitCollection = new List<StoreItemCartDTO>();
            var allComponents = new List<ProductKitUI>();

            allComponents.AddRange(RegularProductKitItems);
            allComponents.AddRange(GiftProductKitItems);

            var dynamicKitInformation = new StoreItemCartDTO
            {
                ProductBranchOfficeId = _productInformation.ProductBranchOfficeId,
                InternalId = StoreCartProductInformation.InternalId,
                Components = allComponents
                                .Select(p => new StoreItemCartBaseDTO
                                {
                                    InternalId = p.KitInformation.InternalId,
                                    ProductBranchOfficeId = p.KitInformation.ProductBranchOfficeId,
                                    Quantity = (int)p.ItemQuantity,
                                    RecordId = p.KitInformation.RecordId
                                }).ToList()
            };

            dynamicKitCollection.Add(dynamicKitInformation);

            var request = new DynamicKitValidationRequestDTO
            {
                DynamicKitCollection = dynamicKitCollection
            };

            var response = await _dynamicKitManagerService.StoreCartDynamicKitValidationsAsync(request);

            // An invalid response alerts with text from GetUserMessageWithWildcard; a valid
            // response without this kit's entry alerts with the default validation error.
            if (response.IsValidResponse())
            {
                var result = response.Data.Payload.Entity.DynamicKitCollection.FirstOrDefault(k => k.InternalId.Equals(StoreCartProductInformation.InternalId));

                if (result is not null)
                {
                    KitMaxQuantity = result.MaxQuantity;
                    KitQuantity = 1;

                    StoreCartProductInformation.MaxQuantity = result.MaxQuantity;

                    success = true;
                }
                else
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.KitProduct_ValidateKitInformation_ErrorMessage);
                }
            }
            else
            {
                var message = response.GetUserMessageWithWildcard(resultMessage: AppResources.KitProduct_ValidateKitInformation_ErrorMessage, delimiter: Environment.NewLine);

                await _deviceCommunicatorService.PopupAlertAsync(Title, message);
            }

            return success;
        }

        private void ClosePopupKitProduct()
        {
            IsPopupKitProductOpen = false;
        }

        /// <summary>
        /// Remembers the tapped component and seeds the entry with its current quantity before
        /// asking the view to open the input.
        /// </summary>
        private void OpenProductNumericInputPopup(ProductKitUI orderItem)
        {
            _selectedProductKit = orderItem;
            ProductQuantityEntryValue = _selectedProductKit.ItemQuantity;
            ProductNumericInputTapped?.Invoke(null, new EventArgs());
        }

        /// <summary>
        /// Requires a component chosen through OpenProductNumericInputPopup. The typed quantity is
        /// applied only if it passes three checks in order: not negative, not below MinQuantity,
        /// not above MaxQuantity. Example: with MinQuantity 1 and MaxQuantity 5, an entry of 7
        /// shows the maximum alert, while 4 is assigned to ItemQuantity. The selection is kept
        /// after a successful accept.
        /// </summary>
        public async Task QuantityEntryAcceptButtonAsync()
        {
            if (ProductQuantityEntryValue < 0)
            {
                await _deviceCommunicatorService.PopupAlertAsync(title: Title, string.Format(AppResources.ShoppingCart_MinQuantity_ValidationMessage, "-1"));
                return;
            }
            if (ProductQuantityEntryValue < _selectedProductKit.KitInformation.MinQuantity)
            {
                await _deviceCommunicatorService.PopupAlertAsync(title: Title, string.Format(AppResources.ShoppingCart_KitProduct_MinQuantity_ValidationMessage, _selectedProductKit.KitInformation.MinQuantity));
                return;
            }
            if (ProductQuantityEntryValue > _selectedProductKit.KitInformation.MaxQuantity)
            {
                await _deviceCommunicatorService.PopupAlertAsync(title: Title, string.Format(AppResources.ShoppingCart_MaxQuantity_ValidationMessage, _selectedProductKit.KitInformation.MaxQuantity));
                return;
            }
            _selectedProductKit.ItemQuantity = ProductQuantityEntryValue;

        }

        /// <summary>
        /// Drops the selection without changing any quantity.
        /// </summary>
        public void QuantityEntryCancelButton()
        {
            _selectedProductKit = null;
        }

        /// <summary>
        /// Writes the address from CustomerHelper into the cart returned by GetAsync and persists
        /// it with SaveAsync, before GetProductKitInformationAsync reads the cart again.
        /// </summary>
        private async Task RefreshCustomerAddressInShoppingCart()
        {
            var shoppingCart = await _shoppingCartService.GetAsync();
            var customerInformation = await CustomerHelper.GetAddressAsync();

            shoppingCart.CustomerAddressId = customerInformation.Id;

            await _shoppingCartService.SaveAsync();
        }

        #endregion

        #region Commands

        public ICommand AddKitCommand { get; }
        public ICommand ValidateKitCommand { get; }
        public ICommand ClosePopupKitProductCommand { get; }
        public ICommand OpenProductNumericInputPopupCommand { get; }

        #endregion

        #region Public Properties

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        public string TotalKitValue
        {
            get { return _totalKitValue; }
            set { SetProperty(ref _totalKitValue, value); }
        }

        /// <summary>
        /// Kit description from the last successful load; ValidateKitInformationAsync writes
        /// MaxQuantity into it, and AddKitAsync sends it as the kit's ProductInformation.
        /// </summary>
        public StoreCartDynamicKitInformationDTO StoreCartProductInformation
        {
            get { return _storeCartProductInformation; }
            set { SetProperty(ref _storeCartProductInformation, value); }
        }

        public string FixedQuantityItemsSelected
        {
            get { return _fixedQuantityItemsSelected; }
            set { SetProperty(ref _fixedQuantityItemsSelected, value); }
        }

        public string OptionalQuantityItemsSelected
        {
            get { return _optionalQuantityItemsSelected; }
            set { SetProperty(ref _optionalQuantityItemsSelected, value); }
        }

        public int KitMaxQuantity
        {
            get { return _kitMaxQuantity; }
            set { SetProperty(ref _kitMaxQuantity, value); }
        }

        public double KitQuantity
        {
            get { return _kitQuantity; }
            set { SetProperty(ref _kitQuantity, value); }
        }

        /// <summary>
        /// Set by ValidateKitAsync after a successful validation and cleared by
        /// ClosePopupKitProduct, which also runs after a successful save.
        /// </summary>
        public bool IsPopupKitProductOpen
        {
            get => _isPopupKitProductOpen;
            set => SetProperty(ref _isPopupKitProductOpen, value);
        }

        public double ProductQuantityEntryValue
        {
            get => _productQuantityEntryValue;
            set => SetProperty(ref _productQuantityEntryValue, value);
        }

        #endregion
    }
}
