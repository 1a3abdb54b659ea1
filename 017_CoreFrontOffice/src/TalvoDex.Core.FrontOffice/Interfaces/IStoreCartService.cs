/*
 * Declares store cart calls for group validation, replication, recalculation, group coupons, saved
 * carts and dynamic kit information, each returning a Response-wrapped DTO.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Enums;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IStoreCartService
{
    Task<Response<StoreCartGroupValidateResponseDTO>> StoreCartGroupValidationsAsync(StoreCartGroupValidateRequestDTO queryRequest);
    /// <summary>
    /// Takes the same ReplicateStoreCartRequestDTO as IShoppingCartService.ReplicateOrderAsync,
    /// which returns a ShoppingCartItemChanged instead.
    /// </summary>
    Task<Response<ReplicateStoreCartResponseDTO>> ReplicateOrderAsync(ReplicateStoreCartRequestDTO queryRequest);
    Task<Response<StoreCartCalculatedResponseDTO>> RecalculateStoreCartAsync(StoreCartCalculatedRequestDTO queryRequest);
    Task<Response<StoreCartGroupCalculatedResponseDTO>> GroupApplyCouponAsync(StoreCartGroupCalculatedRequestDTO queryRequest);
    /// <summary>
    /// The only synchronous member here; GetSavedAsync below takes the same request type.
    /// </summary>
    Response<StoreCartGetSavedResponseDTO> GetSaved(StoreCartGetSavedRequestDTO queryRequest);
    Task<Response<StoreCartGetSavedResponseDTO>> GetSavedAsync(StoreCartGetSavedRequestDTO queryRequest);
    Task<Response<StoreCartDynamicKitInformationResponseDTO>> GetDynamicKitInformationAsync(StoreCartDynamicKitInformationRequestDTO queryRequest);
}
