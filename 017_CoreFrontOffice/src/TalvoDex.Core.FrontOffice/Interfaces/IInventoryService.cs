/*
 * Inventory contract with two Response-wrapped product queries, a store card detail and cart
 * product information. It also has a direct lookup by product Guid whose result is declared
 * nullable, so callers must handle null.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Enums;
using System.Threading.Tasks;
using System;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IInventoryService
{
    Task<Response<ProductStoreCardDetailResponseDTO>> StoreGetProductCardDetailAsync( ProductStoreCardDetailRequestDTO queryRequest);
    Task<Response<StoreCartProductInformationResponseDTO>> GetProductInformationForStoreCartAsync( StoreCartProductInformationRequestDTO queryRequest);
    Task<ProductDTO?> GetProductByIdAsync(Guid productId);
}
