/*
 * Store landing search contract with four async searches: by name, by MyProducts, by category id,
 * and a general search. All four take SearchStoreRequestDTO and return
 * SearchPagedProductStoreCardDTO. Response is written fully qualified because Evmeria.Core.Api is
 * not imported here.
 */
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using System;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IProductStoreManagerService
{
    Task<Evmeria.Core.Api.Response<SearchPagedProductStoreCardDTO>> StoreLandingSearchByNameAsync(SearchStoreRequestDTO queryRequest);
    Task<Evmeria.Core.Api.Response<SearchPagedProductStoreCardDTO>> StoreLandingSearchByMyProductsAsync(SearchStoreRequestDTO queryRequest);
    Task<Evmeria.Core.Api.Response<SearchPagedProductStoreCardDTO>> StoreLandingSearchByCategoryIdAsync(SearchStoreRequestDTO queryRequest);
    Task<Evmeria.Core.Api.Response<SearchPagedProductStoreCardDTO>> StoreLandingSearchAsync(SearchStoreRequestDTO queryRequest);
}
