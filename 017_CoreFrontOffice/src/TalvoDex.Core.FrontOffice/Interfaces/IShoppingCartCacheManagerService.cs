/*
 * Declares a cart cache with get, save, clear and customer refresh, loaded from a saved store cart
 * request; results are not Response-wrapped.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Shared.Enums;
using TalvoDex.Core.DTO;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IShoppingCartCacheManagerService
{
    Task<ShoppingCart> GetAsync();
    Task SaveAsync();
    Task ClearAsync();
    Task RefreshCustomerAsync();
    Task LoadCacheAsync(StoreCartGetSavedRequestDTO storeCartGetSavedRequest);
}
