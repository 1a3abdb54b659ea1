/*
 * Declares shopping cart operations for items and kits: adding, updating, reading, saving,
 * clearing, loading cached carts and replicating orders. It also declares events for an added
 * item, an emptied cart and a loaded cache. Results are plain values, not Response wrappers.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.Logger.Entity;
using Evmeria.Core.Logger.Interfaces;
using Evmeria.Core.Shared.Enums;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IShoppingCartService
{
    event ProductAddedEventhandler ItemCartAdded;
    event CartEmptyEventhandler CartEmptied;
    event CartLoadCacheEventhandler CartCacheLoaded;
    /// <summary>
    /// overrideQuantity and preventSave are optional and default to false, so a call passing only
    /// quantity and product id takes both defaults.
    /// </summary>
    Task<ShoppingCartItemChanged> AddItemAsync(int quantity, Guid productId, bool overrideQuantity = false, bool preventSave = false);
    Task<ShoppingCartItemChanged> AddKitItemAsync( int quantity, Guid internalId, Guid productBranchOfficeId, KitProduct kitProduct, bool overrideQuantity = false, bool preventSave = false);
    /// <summary>
    /// Unlike AddKitItemAsync, the update takes no branch office id.
    /// </summary>
    Task<ShoppingCartItemChanged> UpdateKitItemAsync( int quantity, Guid internalId, KitProduct kitProduct, bool overrideQuantity = false, bool preventSave = false);
    Task<IEnumerable<ShoppingCartItemChanged>> AddItemsAsync(IEnumerable<ShoppingCartItem> shoppingCartItems);
    /// <summary>
    /// The item-list overload above has no preventSave flag; only this DTO overload offers one.
    /// </summary>
    Task<IEnumerable<ShoppingCartItemChanged>> AddItemsAsync(OrderItemCollectionDTO orderItemCollection, bool preventSave = false);
    Task SaveAsync();
    Task<ShoppingCart> GetAsync();
    Task<ShoppingCartItem> GetItemAsync(Guid productId);
    Task<bool> ClearAsync();
    Task<bool> ClearItemsAsync();
    Task LoadCacheAsync(StoreCartGetSavedRequestDTO storeCartGetSavedRequest);
    Task<ShoppingCartItemChanged> ReplicateOrderAsync(ReplicateStoreCartRequestDTO replicateStoreCartRequest);
}
