/*
 * Keeps a shopping cart in step with a remote store-cart service. Each add or update of a product
 * or kit edits the cart returned by the cache manager in memory. It then asks the store cart
 * service to recalculate, folds the returned items, subtotals and messages back into the cart, and
 * saves through the cache manager unless told not to. Plain products are keyed by product id and
 * kits by a caller-supplied internal id; bulk adds reuse the single-item path and defer saving to
 * one final save. Clearing, cache loading and order replication also go through the cache manager
 * or the store cart service. Subscribers learn of changes through the ItemCartAdded, CartEmptied
 * and CartCacheLoaded events.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.Logger.Entity;
using Evmeria.Core.Logger.Interfaces;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Helpers;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.FrontOffice
{
    /// <summary>
    /// Registered as a singleton, so one instance and its event subscribers serve every caller. The
    /// class keeps no cart of its own and fetches it from the cache manager on each access.
    /// </summary>
    [RegisterDependency(Lifespan.Singleton)]
    public class ShoppingCartService : IShoppingCartService
    {
        /// <summary>
        /// Source of the cart and target of SaveAsync, ClearAsync, RefreshCustomerAsync and
        /// LoadCacheAsync. Methods here mutate the cart it returns, then call SaveAsync without
        /// passing the cart back.
        /// </summary>
        private readonly IShoppingCartCacheManagerService _shoppingCarCacheManager;
        private readonly IInventoryService _inventoryService;
        private readonly ILoggerService _loggerService;
        private readonly IStoreCartService _storeCartService;

        #region Constructors

        public ShoppingCartService(IShoppingCartCacheManagerService shoppingCarCacheManager,
            IInventoryService inventoryService, ILoggerService loggerService, IStoreCartService storeCartService)
        {
            _shoppingCarCacheManager = shoppingCarCacheManager;
            _inventoryService = inventoryService;
            _loggerService = loggerService;
            _storeCartService = storeCartService;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised with empty args when an add or update fails, and with OrderItemDTO set to the
        /// changed item on success. ReplicateOrderAsync raises it with empty args after a
        /// successful replication.
        /// </summary>
        public event ProductAddedEventhandler ItemCartAdded;
        public event CartEmptyEventhandler CartEmptied;
        public event CartLoadCacheEventhandler CartCacheLoaded;

        #endregion

        /// <summary>
        /// Returns a failure result without touching the cart for an empty product id. Otherwise
        /// the existing line is looked up by Product.Id, and the backend is queried only when no
        /// line exists yet.
        /// </summary>
        public async Task<ShoppingCartItemChanged> AddItemAsync(int quantity, Guid productId, bool overrideQuantity = false, bool preventSave = false)
        {
            if (productId.Equals(Guid.Empty))
            {
                return new ShoppingCartItemChanged()
                {
                    Successed = false,
                    Message = "El producto no es valido."
                };
            }

            var cartItem = await GetShoppingItemAsync(productId);
            return await GetProductAsync(quantity, cartItem,
                async () =>
                {
                    // Runs only for a product not yet in the cart. The product's Id is overwritten
                    // with the requested id, so GetShoppingItemAsync, which matches on Product.Id,
                    // finds this line on the next call.
                    var (product, internalId, _) = await GetBackendProduct(productId);

                    if (product is not null) product.Id = productId;

                    return (product, internalId);
                }, overrideQuantity, preventSave);
        }

        /// <summary>
        /// Kit lines are found by the caller's internalId rather than by product id, so one kit
        /// product can sit in several lines with different internal ids. The backend product itself
        /// is looked up by productBranchOfficeId.
        /// </summary>
        public async Task<ShoppingCartItemChanged> AddKitItemAsync(
            int quantity,
            Guid internalId,
            Guid productBranchOfficeId,
            KitProduct kitProduct,
            bool overrideQuantity = false,
            bool preventSave = false)
        {
            if (internalId.Equals(Guid.Empty))
            {
                return new ShoppingCartItemChanged()
                {
                    Successed = false,
                    Message = "El producto no es valido."
                };
            }

            var cartItem = await GetShoppingItemByInternalIdAsync(internalId);
            var shoppingCart = await GetShoppingCartAsync();
            
            if (cartItem == null)
            {
                // New kit line: the line keeps the caller's internalId, not the one the backend
                // returns. A null backend product or a null kitProduct both raise an empty
                // ItemCartAdded event and return a failed result, leaving the cart unchanged.
                var (product, internalIdItem, productType) = await GetBackendProduct(productBranchOfficeId);

                if (product == null)
                {
                    ItemCartAdded?.Invoke(new ItemCartAddedEventArgs());
                    return new ShoppingCartItemChanged()
                    {
                        Successed = false,
                    };
                }

                if (kitProduct == null)
                {
                    ItemCartAdded?.Invoke(new ItemCartAddedEventArgs());
                    return new ShoppingCartItemChanged()
                    {
                        Successed = false
                    };
                }

                cartItem = new ShoppingCartItem
                {
                    Product = product,
                    InternalId = internalId,
                    Quantity = quantity,
                    KitProduct = kitProduct,
                    ProductType = productType
                };
                
                // Product.Id becomes the branch-office id and MaxQuantity comes from the kit's
                // product information, so later caps in SetupQuantityKit use the kit's limit. The
                // quantity of this first add is not capped.
                cartItem.Product.Id = productBranchOfficeId;
                cartItem.Product.MaxQuantity = kitProduct.ProductInformation.MaxQuantity;
                shoppingCart.Items.Add(cartItem);
            }
            else
            {
                // Existing kit line: the kit is replaced only when the new one has components,
                // then the quantity is summed or overridden and capped at Product.MaxQuantity.
                SetupKitComponents(kitProduct, cartItem);
                SetupQuantityKit(quantity, overrideQuantity, cartItem);
            }

            // A line whose quantity reaches zero or below is dropped before recalculation; for
            // example, 2 in the cart plus -2 gives 0. A new line added with quantity 0 is added
            // and removed at once.
            if (cartItem.Quantity <= 0)
            {
                shoppingCart.Items.Remove(cartItem);
            }

            return await SaveCartItem(preventSave, cartItem);
        }

        /// <summary>
        /// Never creates a line: an unknown internalId yields a failed result and an empty
        /// ItemCartAdded event. kitProduct must be non-null here, because its ProductInformation is
        /// read before any component check.
        /// </summary>
        public async Task<ShoppingCartItemChanged> UpdateKitItemAsync(
            int quantity,
            Guid internalId,
            KitProduct kitProduct,
            bool overrideQuantity = false,
            bool preventSave = false)
        {
            if (internalId.Equals(Guid.Empty))
            {
                return new ShoppingCartItemChanged()
                {
                    Successed = false,
                    Message = "El producto no es valido."
                };
            }
            
            var cartItem = await GetShoppingItemByInternalIdAsync(internalId);

            if (cartItem == null)
            {
                ItemCartAdded?.Invoke(new ItemCartAddedEventArgs());
                return new ShoppingCartItemChanged()
                {
                    Successed = false
                };
            }

            // MaxQuantity is refreshed from the incoming kit before SetupQuantityKit caps against
            // it, so a lowered limit already applies to this update.
            cartItem.Product.MaxQuantity = kitProduct.ProductInformation.MaxQuantity;
            SetupKitComponents(kitProduct, cartItem);
            SetupQuantityKit(quantity, overrideQuantity, cartItem);
            
            return await SaveCartItem(preventSave, cartItem);
        }

        /// <summary>
        /// Each item goes through AddItemAsync with preventSave true, so every item still triggers
        /// its own recalculation but the cache is saved once at the end, even if some items failed.
        /// An existing line whose quantity changes can still save on its own, because SetupQuantity
        /// rewrites preventSave.
        /// </summary>
        public async Task<IEnumerable<ShoppingCartItemChanged>> AddItemsAsync(IEnumerable<ShoppingCartItem> shoppingCartItems)
        {
            var listItemChanged = new List<ShoppingCartItemChanged>();

            foreach (var item in shoppingCartItems)
            {
                var itemChanged = await AddItemAsync(item.Quantity, item.Product.Id, preventSave: true);
                listItemChanged.Add(itemChanged);
            }

            await SaveAsync();

            return listItemChanged;
        }
        /// <summary>
        /// Same loop over order items, but the caller's preventSave is passed through and also
        /// decides whether the final SaveAsync runs. The results keep the input order.
        /// </summary>
        public async Task<IEnumerable<ShoppingCartItemChanged>> AddItemsAsync(OrderItemCollectionDTO orderItemCollection, bool preventSave = false)
        {
            var listItemChanged = new List<ShoppingCartItemChanged>();

            foreach (var orderItem in orderItemCollection)
            {
                var itemChanged = await AddItemAsync(orderItem.Quantity, orderItem.Product.Id, preventSave: preventSave);
                listItemChanged.Add(itemChanged);
            }

            if (preventSave == false)
            {
                await SaveAsync();
            }

            return listItemChanged;
        }

        public async Task SaveAsync()
        {
            await _shoppingCarCacheManager.SaveAsync();
        }

        public async Task<ShoppingCart> GetAsync()
        {
            return await GetShoppingCartAsync();
        }   

        /// <summary>
        /// Looks for a line by Product.Id. The as cast gives null when the match is not a
        /// ShoppingCartItem; the match is then copied into a new ShoppingCartItem carrying only
        /// MarkingValue, Quantity, Raiting and Product. With no match an empty ShoppingCartItem is
        /// returned instead of null, so callers must inspect its fields rather than test for null.
        /// </summary>
        public async Task<ShoppingCartItem> GetItemAsync(Guid productId)
        {
            var shoppingCart = await GetShoppingCartAsync();

            var cartItem = shoppingCart.Items.FirstOrDefault(item => item.Product.Id.Equals(productId)) as ShoppingCartItem;

            if (cartItem == null)
            {
                var orderItem = shoppingCart.Items.FirstOrDefault(item => item.Product.Id.Equals(productId));

                if (orderItem == null) return new ShoppingCartItem();

                cartItem = new ShoppingCartItem()
                {
                    MarkingValue = orderItem.MarkingValue,
                    Quantity = orderItem.Quantity,
                    Raiting = orderItem.Raiting,
                    Product = orderItem.Product
                };

            }

            return cartItem;
        }

        /// <summary>
        /// Clears the cache, refreshes the customer and recalculates before raising CartEmptied,
        /// without checking the recalculation result. Any exception along the way is logged and
        /// turns into false, and CartEmptied is then not raised.
        /// </summary>
        public async Task<bool> ClearAsync()
        {
            try
            {
                await _shoppingCarCacheManager.ClearAsync();
                await _shoppingCarCacheManager.RefreshCustomerAsync();
                await RecalculateShoppingCartAsync();

                CartEmptied?.Invoke(new CartEmptyEventArgs());
            }
            catch (Exception ex)
            {
                _loggerService.Error(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Empties only the item list of the current cart, leaving the rest of the cached cart in
        /// place. It raises CartEmptied with CleanedItems set, so subscribers can tell it from
        /// ClearAsync. It does not call SaveAsync itself.
        /// </summary>
        public async Task<bool> ClearItemsAsync()
        {
            try
            {
                var shoppingCart = await GetShoppingCartAsync();

                shoppingCart.Items.Clear();

                await _shoppingCarCacheManager.RefreshCustomerAsync();
                await RecalculateShoppingCartAsync();

                CartEmptied?.Invoke(new CartEmptyEventArgs() { CleanedItems = true});
            }
            catch (Exception ex)
            {
                _loggerService.Error(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// CartCacheLoaded fires only after the cache manager finishes loading; an exception from
        /// the load propagates and skips the event.
        /// </summary>
        public async Task LoadCacheAsync(StoreCartGetSavedRequestDTO storeCartGetSavedRequest)
        {
            await _shoppingCarCacheManager.LoadCacheAsync(storeCartGetSavedRequest);
            CartCacheLoaded?.Invoke(new CartLoadCacheEventArgs());
        }

        #region private Methods

        /// <summary>
        /// Matches on Product.Id, which the add paths set to the product or branch-office id.
        /// Returns null when absent, and the first line wins if several match.
        /// </summary>
        private async Task<OrderItemDTO> GetShoppingItemAsync(Guid productBranchOfficeId)
        {
            return (await GetShoppingCartAsync()).Items.FirstOrDefault(item => item.Product.Id.Equals(productBranchOfficeId));
        }
        
        /// <summary>
        /// Kit lookups match on InternalId; returns null when absent, and the first line wins on
        /// duplicates.
        /// </summary>
        private async Task<OrderItemDTO> GetShoppingItemByInternalIdAsync(Guid internalId)
        {
            return (await GetShoppingCartAsync()).Items.FirstOrDefault(item => item.InternalId.Equals(internalId));
        }

        /// <summary>
        /// Shared add path for plain products. getProductFunc is awaited only for a new line, so an
        /// existing line never costs a backend call; a new line takes the requested quantity
        /// uncapped.
        /// </summary>
        private async Task<ShoppingCartItemChanged> GetProductAsync(int quantity, OrderItemDTO cartItem,
            Func<Task<(ProductDTO product, Guid internalId)>> getProductFunc, bool overrideQuantity = false,
            bool preventSave = false)
        {
            var shoppingCart = await GetShoppingCartAsync();

            if (cartItem == null)
            {
                var (product, internalId) = await getProductFunc();

                if (product is null)
                {
                    ItemCartAdded?.Invoke(new ItemCartAddedEventArgs());
                    return new ShoppingCartItemChanged()
                    {
                        Successed = false
                    };
                }

                cartItem = new ShoppingCartItem
                {
                    InternalId = internalId,
                    Product = product,
                    Quantity = quantity
                };

                shoppingCart.Items.Add(cartItem);
            }
            else
            {
                // Existing line: the quantity is adjusted, and preventSave may be rewritten
                // through the ref parameter.
                SetupQuantity(quantity, overrideQuantity, ref preventSave, cartItem);
            }

            if (cartItem.Quantity <= 0)
            {
                shoppingCart.Items.Remove(cartItem);
            }

            return await SaveCartItem(preventSave, cartItem);
        }

        /// <summary>
        /// The new quantity is the override value or the sum. Example: 3 in the cart, add 2,
        /// MaxQuantity 4. Since 5 exceeds 4, Quantity becomes 4 and preventSave keeps its incoming
        /// value.
        /// </summary>
        private void SetupQuantity(int quantity, bool overrideQuantity, ref bool preventSave, OrderItemDTO cartItem)
        {   
            var cartItemQuantity = overrideQuantity ? quantity : cartItem.Quantity + quantity;

            if (cartItemQuantity > cartItem.Product.MaxQuantity)
            {
                cartItem.Quantity = cartItem.Product.MaxQuantity;
                return;
            }

            // preventSave is reassigned from the comparison, replacing whatever the caller passed.
            // It becomes true when the quantity does not change (an override of 3 on a line of 3)
            // and false otherwise.
            preventSave = cartItem.Quantity.Equals(cartItemQuantity);
            cartItem.Quantity = cartItemQuantity;
        }
        
        /// <summary>
        /// Kit counterpart of SetupQuantity with the same sum-or-override and cap, but it leaves
        /// the save decision to the caller.
        /// </summary>
        private void SetupQuantityKit(int quantity, bool overrideQuantity, OrderItemDTO cartItem)
        {
            var cartItemQuantity = overrideQuantity ? quantity : cartItem.Quantity + quantity;

            if (cartItemQuantity > cartItem.Product.MaxQuantity)
            {
                cartItem.Quantity = cartItem.Product.MaxQuantity;
                return;
            }

            cartItem.Quantity = cartItemQuantity;
        }

        /// <summary>
        /// Recalculates first and re-reads the cart afterwards, because the recalculation may
        /// rewrite the items and subtotals the result reports. On failure the cart is not saved,
        /// though the in-memory change to the item remains.
        /// </summary>
        private async Task<ShoppingCartItemChanged> SaveCartItem(bool preventSave, OrderItemDTO cartItem)
        {
            var recalculateResponse = await RecalculateShoppingCartAsync();
            
            var shoppingCart = await GetShoppingCartAsync();
            
            if (recalculateResponse.Successed.Equals(false))
            {
                // Only COUPON_ERROR or COUPON_ERROR_REMOVE clear the cart's CouponDiscountCode;
                // other error codes leave it as is.
                if (recalculateResponse.ErrorCode.IsNotNullOrEmpty())
                {
                    if (recalculateResponse.ErrorCode.Equals(StoreCartErrorCode.COUPON_ERROR_REMOVE.ToString()) ||
                        recalculateResponse.ErrorCode.Equals(StoreCartErrorCode.COUPON_ERROR.ToString()))
                    {
                        shoppingCart.CouponDiscountCode = string.Empty;
                    }
                }

                ItemCartAdded?.Invoke(new ItemCartAddedEventArgs());

                // Falls back to a message naming the product when the service gave none.
                return new ShoppingCartItemChanged()
                {
                    Successed = false,
                    Message = recalculateResponse.Message.IsNullOrEmpty()
                        ? $"Ocurrió un error agregando el producto {cartItem.Product.Name} al carrito"
                        : recalculateResponse.Message
                };
            }

            if (preventSave == false)
            {
                await SaveAsync();
            }

            // On success the event carries the changed item, and the result copies the
            // recalculated totals plus any service message, such as the one sent with a merge.
            ItemCartAdded?.Invoke(new ItemCartAddedEventArgs() { OrderItemDTO = cartItem });

            return new ShoppingCartItemChanged()
            {
                Successed = true,
                ProductQuantity = cartItem.Quantity,
                SubTotal = shoppingCart.SubTotal,
                SubTotalFormatted = shoppingCart.SubTotalFormatted,
                Total = shoppingCart.Total,
                TotalFormatted = shoppingCart.TotalFormatted,
                TotalProductsPrice = shoppingCart.TotalProductsPrice,
                TotalProductsPriceFormatted = shoppingCart.TotalProductsPriceFormatted,
                TotalDiscount = shoppingCart.TotalDiscount,
                TotalDiscountFormatted = shoppingCart.TotalDiscountFormatted,
                Message = recalculateResponse.Message,
            };
        }

        /// <summary>
        /// Replaces the kit only with a non-null kit that has at least one component; otherwise the
        /// line keeps its current kit.
        /// </summary>
        private void SetupKitComponents(KitProduct kitProduct, OrderItemDTO cartItem)
        {
            if (kitProduct is not null && kitProduct.KitComponentItems.Any())
            {
                cartItem.KitProduct = kitProduct;
            }
        }

        /// <summary>
        /// Asks the inventory service for the product in the context of the cart's
        /// CustomerAddressId. Success requires no transport errors and a successful payload. Any
        /// other case returns null, Guid.Empty and null, which callers treat as product not found.
        /// </summary>
        private async Task<(ProductDTO product, Guid internalId, string productType)> GetBackendProduct(Guid productBranchOfficeId)
        {
            var shoppingCart = await GetShoppingCartAsync();

            var response = await _inventoryService.GetProductInformationForStoreCartAsync(new StoreCartProductInformationRequestDTO()
            {
                ProductBranchOfficeId = productBranchOfficeId,
                CustomerAddressId = shoppingCart.CustomerAddressId
            });

            if (response.Data.HasErrors is false && response.Data.Payload.Successful)
            {
                return (response.Data.Payload.Entity.MapToProduct(), response.Data.Payload.Entity.InternalId, response.Data.Payload.Entity.ProductType)!;
            }

            return (null, Guid.Empty, null);
        }

        /// <summary>
        /// Sends the whole cart, mapped for recalculation, to the store cart service and reduces
        /// the answer to a ShoppingCartItemChanged.
        /// </summary>
        private async Task<ShoppingCartItemChanged> RecalculateShoppingCartAsync()
        {
            var shoppingCartItemChanged = new ShoppingCartItemChanged();
            var shoppingCart = await GetShoppingCartAsync();
            
            var storeCartCalculatedRequest = new StoreCartCalculatedRequestDTO()
            {
                Entity = shoppingCart.MapToStoreCart(MapToStoreCartEnum.RECALCULATE_STORECART_INFORMATION, true),
            };
            
            var response = await _storeCartService.RecalculateStoreCartAsync(storeCartCalculatedRequest);
            // Transport errors or a null payload give a failure with no message and an untouched
            // cart.
            if (response.Data.HasErrors.Equals(false) && response.Data.Payload is not null)
            {
                if (response.Data.Payload.Successful.Equals(false) && (response.Data.Payload.ErrorCode.IsNotNullOrEmpty()))
                {    
                    // STORECART_ERROR_REQUIRES_MERGE counts as success: the returned cart is
                    // applied, and the code and user message are passed on.
                    if (response.Data.Payload.ErrorCode.Equals(StoreCartErrorCode.STORECART_ERROR_REQUIRES_MERGE.ToString()))
                    {
                        await UpdateShoppingCart(response.Data.Payload.Entity);
                        shoppingCartItemChanged.Successed = true;
                        shoppingCartItemChanged.Message = response.Data.Payload.UserMessage;
                        shoppingCartItemChanged.ErrorCode = response.Data.Payload.ErrorCode;
                    }
                    else
                    {
                        // Any other error code is a failure, and the cart stays as it was sent.
                        shoppingCartItemChanged.Successed = false;
                        shoppingCartItemChanged.Message = response.Data.Payload.UserMessage;
                        shoppingCartItemChanged.ErrorCode = response.Data.Payload.ErrorCode;
                    }
                }
                else
                {
                    // A successful payload, or an unsuccessful one without an error code, is
                    // applied to the cart and reported as success.
                    await UpdateShoppingCart(response.Data.Payload.Entity);
                    shoppingCartItemChanged.Successed = true;
                }
            }
            else
            {
                shoppingCartItemChanged.Successed = false;
            }

            return shoppingCartItemChanged;
        }

        /// <summary>
        /// A null entity leaves the cart untouched. Removal runs first, so the merge helper only
        /// sees lines whose InternalId appears in the returned collection.
        /// </summary>
        private async Task UpdateShoppingCart(StoreCartCalculatedDTO storeCartCalculated)
        {
            if (storeCartCalculated is not null)
            {
                await RemoveProductsAsync(storeCartCalculated);
                await UpdateSubTotalsAsync(storeCartCalculated.SubTotals);
                await MergeProductsAsync(storeCartCalculated);
                await SetUserMessages(storeCartCalculated);
            }
        }
        
        private async Task MergeProductsAsync(StoreCartCalculatedDTO storeCartCalculated)
        {
            var shoppingCart = await GetShoppingCartAsync();            
            ShoppingCartHelper.MergeShoppingCartItems(shoppingCart, storeCartCalculated.StoreItemCartCollection);
        }

        private async Task UpdateSubTotalsAsync(OrderSubtotalsDTO orderSubtotals)
        {
            var shoppingCart = await GetShoppingCartAsync();
            orderSubtotals.MapSubtotals(shoppingCart);
        }

        /// <summary>
        /// Drops every line whose InternalId has no match in the returned collection. Example: with
        /// lines A and B and only A returned, just A is left; an empty collection empties the cart.
        /// </summary>
        private async Task RemoveProductsAsync(StoreCartCalculatedDTO storeCartCalculated)
        {
            var shoppingCart = await GetShoppingCartAsync();
            shoppingCart.Items.RemoveAll(item => !storeCartCalculated.StoreItemCartCollection.Any(storeItem => storeItem.InternalId.Equals(item.InternalId)));
        }

        private async Task SetUserMessages(StoreCartCalculatedDTO storeCartCalculated)
        {
            var shoppingCart = await GetShoppingCartAsync();
            storeCartCalculated.UIMessageUserCollection.MapUserMessages(shoppingCart);
        }
        #endregion

        /// <summary>
        /// Appends the replicated order's lines to the current cart without checking for lines
        /// already there. Subtotals come from the response instead of a recalculation; the cart is
        /// then saved and ItemCartAdded raised.
        /// </summary>
        public async Task<ShoppingCartItemChanged> ReplicateOrderAsync(ReplicateStoreCartRequestDTO replicateStoreCartRequest)
        {
            var shoppingCartItemChanged = new ShoppingCartItemChanged();
            var shoppingCart = await GetShoppingCartAsync();
            
            var replicateResponse = await _storeCartService.ReplicateOrderAsync(replicateStoreCartRequest);

            if (replicateResponse.Data.HasErrors.Equals(false) && replicateResponse.Data.Payload.Successful)
            {
                foreach (var item in replicateResponse.Data.Payload.Entity.StoreItemCartCollection)
                {
                    var product = item.MapToProduct();
                    var itemCart = new ShoppingCartItem()
                    {
                        Product = product,
                        InternalId = item.InternalId,
                        Quantity = item.Quantity,
                        KitProduct = item.MapToKitProduct(),
                        ProductType = item.ProductType,
                    };
                    
                    // Product.Id is switched to the branch-office id, so lookups by Product.Id
                    // match these lines the same way they match kit lines.
                    itemCart.Product.Id = item.ProductBranchOfficeId;

                    shoppingCart.Items.Add(itemCart);
                }
                
                await UpdateSubTotalsAsync(replicateResponse.Data.Payload.Entity.SubTotals);
                await SaveAsync();

                ItemCartAdded?.Invoke(new ItemCartAddedEventArgs());
                
                shoppingCartItemChanged.Successed = true;
                shoppingCartItemChanged.SubTotal = shoppingCart.SubTotal;
                shoppingCartItemChanged.SubTotalFormatted = shoppingCart.SubTotalFormatted;
                shoppingCartItemChanged.Total = shoppingCart.Total;
                shoppingCartItemChanged.TotalFormatted = shoppingCart.TotalFormatted;
                shoppingCartItemChanged.TotalProductsPrice = shoppingCart.TotalProductsPrice;
                shoppingCartItemChanged.TotalProductsPriceFormatted = shoppingCart.TotalProductsPriceFormatted;
                shoppingCartItemChanged.TotalDiscount = shoppingCart.TotalDiscount;
                shoppingCartItemChanged.TotalDiscountFormatted = shoppingCart.TotalDiscountFormatted;
                // On success Message carries the response's UnAvailableProducts value rather than
                // a user message.
                shoppingCartItemChanged.Message = replicateResponse.Data.Payload.Entity.UnAvailableProducts;
            }
            else
            {
                shoppingCartItemChanged.Successed = false;
                // Failure leaves the cart unchanged and returns the payload's user message, or
                // null when there is no payload.
                shoppingCartItemChanged.Message = replicateResponse.Data.Payload?.UserMessage;
            }

            return shoppingCartItemChanged;
        }

        #region private various methods

        /// <summary>
        /// Every cart access in this class goes through here, so the cache manager alone decides
        /// which cart is current.
        /// </summary>
        private async Task<ShoppingCart> GetShoppingCartAsync()
        {
            return await _shoppingCarCacheManager.GetAsync();
        }
        #endregion
    }
}
