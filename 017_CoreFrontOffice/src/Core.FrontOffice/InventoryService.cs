/*
 * Sends inventory queries through an operation proxy: a product card detail, product information
 * for the store cart, and a single product by id. The first two return the full Response wrapper.
 * GetProductByIdAsync unwraps Data.Payload and returns null for an empty id. The class is
 * registered with Lifespan.Request, unlike the argument-less RegisterDependency on the other
 * services here.
 */
using System;
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice;

[RegisterDependency(Lifespan.Request)]
public class InventoryService(IOperationProxy operationProxy) : IInventoryService
{
    private readonly IOperationProxy _operationProxy = operationProxy;

    public async Task<Response<ProductStoreCardDetailResponseDTO>> StoreGetProductCardDetailAsync(
        ProductStoreCardDetailRequestDTO queryRequest)
    {
        var request =
            ApiHelper.GetNewApiRequest(OperationNames.ProductInventory.StoreGetProductCardDetail, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<ProductStoreCardDetailResponseDTO>(request);
    }

    public async Task<Response<StoreCartProductInformationResponseDTO>> GetProductInformationForStoreCartAsync(
        StoreCartProductInformationRequestDTO queryRequest)
    {
        var request =
            ApiHelper.GetNewApiRequest(OperationNames.Inventory.GetProductInformationForStoreCart, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<StoreCartProductInformationResponseDTO>(request);
    }

    public async Task<ProductDTO?> GetProductByIdAsync(Guid productId)
    {
        // Guid.Empty short-circuits to null without calling the proxy:
        // GetProductByIdAsync(Guid.Empty) returns null and sends nothing, and any other id is sent
        // as is.
        if (productId == Guid.Empty)
        {
            return null;
        }
        
        var request = ApiHelper.GetNewApiRequest(OperationNames.Inventory.GetProductById, productId);
        return (await _operationProxy.ExecuteOperationAsync<ProductDTO>(request)).Data.Payload;
    }
}
