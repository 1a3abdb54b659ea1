/*
 * Exposes geographic lookups (neighborhoods by city, cities with a branch office, states, cities
 * of a state, and sign-up selection items) as GeographicLocation operations sent through an
 * operation proxy. Each method builds a request with ApiHelper.GetNewApiRequest and awaits
 * ExecuteOperationAsync. Three methods return the whole Response wrapper, while GetAllStates and
 * GetCitiesByStateIdAsync return only Data.Payload. The methods share no state beyond the proxy
 * and can be called in any order.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice;

[RegisterDependency]
public class GeographicLocationService(IOperationProxy operationProxy) : IGeographicLocationService
{
    private readonly IOperationProxy _operationProxy = operationProxy;

    public async Task<Response<NeighborhoodComboElementCollectionResponseDTO>> GetAllNeighborhoodsByCityIdAsync(
        NeighborhoodComboElementRequestDTO queryRequest)
    {
        var request =
            ApiHelper.GetNewApiRequest(OperationNames.GeographicLocation.GetAllNeighborhoodsByCityId, queryRequest);
        // The full Response is returned, so the caller gets the wrapper and not just Data.Payload.
        return await _operationProxy.ExecuteOperationAsync<NeighborhoodComboElementCollectionResponseDTO>(request);
    }

    public async Task<Response<CityWithBranchOfficeCollectionResponseDTO>> GetAllCitiesWithBranchOfficeAsync(
        CityWithBranchOfficeRequestDTO queryRequest)
    {
        var request =
            ApiHelper.GetNewApiRequest(OperationNames.GeographicLocation.GetAllCitiesWithBranchOffice, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<CityWithBranchOfficeCollectionResponseDTO>(request);
    }


    public async Task<IEnumerable<StateDTO>> GetAllStates()
    {
        // No payload is passed, so the operation name alone makes up the request, as in
        // GetSelectionItemsAsync.
        var request = ApiHelper.GetNewApiRequest(OperationNames.GeographicLocation.GetAllStates);
        return (await _operationProxy.ExecuteOperationAsync<IEnumerable<StateDTO>>(request)).Data.Payload;
    }

    public async Task<IEnumerable<CityDTO>> GetCitiesByStateIdAsync(Guid stateId)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.GeographicLocation.GetCitiesByStateId, stateId);
        return (await _operationProxy.ExecuteOperationAsync<IEnumerable<CityDTO>>(request)).Data.Payload;
    }

    public async Task<Response<SignUpSelectionItemsDTO>> GetSelectionItemsAsync()
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.GeographicLocation.GetSelectionItems);
        return await _operationProxy.ExecuteOperationAsync<SignUpSelectionItemsDTO>(request);
    }
}
