/*
 * Wraps favorite-list operations (create, delete, add or remove a product, fetch one or many,
 * update) as calls through an operation proxy. Each method builds a request with
 * ApiHelper.GetNewApiRequest from a CustomerManaged operation name and one payload, awaits the
 * proxy's typed ExecuteOperationAsync, and returns only Data.Payload from the response wrapper.
 * The proxy is the only state, and no method depends on another having been called first.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using System;
using System.Collections.Generic;
using Evmeria.Core.Api.Helpers;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice;

[RegisterDependency]
public class FavoriteListService(IOperationProxy operationProxy) : IFavoriteListService
{
    /// <summary>
    /// Set by the primary constructor and never reassigned; every method sends its request through
    /// it.
    /// </summary>
    private readonly IOperationProxy _operationProxy = operationProxy;

    public async Task<FavoriteListDTO> CreateAsync(string listName)
    {
        // The list name binds to the helper's parameter named payload, while the other methods
        // here pass their payload positionally.
        var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.CreateFavoriteList, payload: listName);
        return (await _operationProxy.ExecuteOperationAsync<FavoriteListDTO>(request)).Data.Payload;
    }

    public async Task<DeleteFavoriteListResponseDTO> DeleteAsync(Guid listId)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.DeleteFavoriteList, listId);
        return (await _operationProxy.ExecuteOperationAsync<DeleteFavoriteListResponseDTO>(request)).Data.Payload;
    }

    public async Task<DeleteProductFavoriteListResponseDTO> DeleteProductAsync(Guid listId, Guid productId)
    {
        // The two ids go into one DTO because the request carries a single payload.
        var deleteProductFavoriteList =
            new DeleteProductFavoriteListDTO
            {
                ListId = listId,
                ProductId = productId
            };
        var request =
            ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.DeleteProductFavoriteList,
                deleteProductFavoriteList);
        return (await _operationProxy.ExecuteOperationAsync<DeleteProductFavoriteListResponseDTO>(request)).Data.Payload;
    }

    public async Task<AddProductFavoriteListResponseDTO> AddProductAsync(Guid listId, Guid productId)
    {
        var addProductFavoriteList = new AddProductFavoriteListDTO
        {
            ListId = listId,
            ProductId = productId
        };
        var request =
            ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.AddProductFavoriteList, addProductFavoriteList);
        return (await _operationProxy.ExecuteOperationAsync<AddProductFavoriteListResponseDTO>(request)).Data.Payload;
    }

    public async Task<FavoriteListDTO> GetAsync(Guid id)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.GetFavoriteListById, id);
        return (await _operationProxy.ExecuteOperationAsync<FavoriteListDTO>(request)).Data.Payload;
    }

    public async Task<IEnumerable<FavoriteListDTO>> GetCollectionAsync(
        FavoriteListQueryDTO? favoriteListQuery = null)
    {
        // When no query is given, null is handed to the helper as the payload unchanged.
        var request =
            ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.GetFavoriteLists, favoriteListQuery);
        return (await _operationProxy
            .ExecuteOperationAsync<IEnumerable<FavoriteListDTO>>(request)).Data.Payload;
    }

    /// <summary>
    /// Unlike the other methods this one has no Async suffix, yet it is asynchronous and must be
    /// awaited like them.
    /// </summary>
    public async Task<FavoriteListDTO> Update(FavoriteListDTO favoriteList)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.UpdateFavoriteList, favoriteList);
        return (await _operationProxy.ExecuteOperationAsync<FavoriteListDTO>(request)).Data.Payload;
    }
}
