using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using System;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice;

/// <summary>
/// Define the contract of the service for the entity ProductStoreManager
/// </summary>
[RegisterDependency]
public class ProductStoreManagerService : IProductStoreManagerService
{
    private readonly IOperationProxy _operationProxy;

    /// <summary>
    /// Default constructor of the service
    /// </summary>
    /// <param name="operationProxy">Operation proxy to execute using ServiceProxy or ClientProxy depending of the configuration.</param>
    public ProductStoreManagerService(IOperationProxy operationProxy)
    {
        _operationProxy = operationProxy;
    }

    /// <summary>
    /// Implements server side operation StoreLandingSearchByName
    /// </summary>
    /// <param name="queryRequest">Query paged request with search filter and Name</param>
    /// <returns>Paged collection with ProductStoreCard</returns>
    public async Task<Evmeria.Core.Api.Response<SearchPagedProductStoreCardDTO>> StoreLandingSearchByNameAsync(SearchStoreRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.ProductStoreManager.StoreLandingSearchByName, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<SearchPagedProductStoreCardDTO>(request);
    }

    /// <summary>
    /// Implements server side operation StoreLandingSearchByMyProducts
    /// </summary>
    /// <param name="queryRequest">Query paged request with search filter and MyProducts</param>
    /// <returns>Paged collection with ProductStoreCard</returns>
    public async Task<Evmeria.Core.Api.Response<SearchPagedProductStoreCardDTO>> StoreLandingSearchByMyProductsAsync(SearchStoreRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.ProductStoreManager.StoreLandingSearchByMyProducts, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<SearchPagedProductStoreCardDTO>(request);
    }

    /// <summary>
    /// Implements server side operation StoreLandingSearchByCategoryId
    /// </summary>
    /// <param name="queryRequest">Query paged request with search filter and StoreLandingSearchByCategoryId</param>
    /// <returns>Paged collection with ProductStoreCard</returns>
    public async Task<Evmeria.Core.Api.Response<SearchPagedProductStoreCardDTO>> StoreLandingSearchByCategoryIdAsync(SearchStoreRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.ProductStoreManager.StoreLandingSearchByCategoryId, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<SearchPagedProductStoreCardDTO>(request);
    }

    /// <summary>
    /// Implements server side operation StoreLandingSearch
    /// </summary>
    /// <param name="queryRequest">Query paged request with search filter and StoreLandingSearch</param>
    /// <returns>Paged collection with ProductStoreCard</returns>
    public async Task<Evmeria.Core.Api.Response<SearchPagedProductStoreCardDTO>> StoreLandingSearchAsync(SearchStoreRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.ProductStoreManager.StoreLandingSearch, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<SearchPagedProductStoreCardDTO>(request);
    }

}
