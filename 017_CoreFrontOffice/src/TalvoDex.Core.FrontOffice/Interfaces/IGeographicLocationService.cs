/*
 * Location lookups that mix wrapped and bare results. Neighborhoods by city and cities with a
 * branch office come in Response wrappers, while states and cities by state Guid come as plain
 * sequences. Sign-up selection items come wrapped and take no request.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IGeographicLocationService
{
    Task<Response<NeighborhoodComboElementCollectionResponseDTO>> GetAllNeighborhoodsByCityIdAsync( NeighborhoodComboElementRequestDTO queryRequest);
    Task<Response<CityWithBranchOfficeCollectionResponseDTO>> GetAllCitiesWithBranchOfficeAsync( CityWithBranchOfficeRequestDTO queryRequest);
    Task<IEnumerable<StateDTO>> GetAllStates();
    Task<IEnumerable<CityDTO>> GetCitiesByStateIdAsync(Guid stateId);
    Task<Response<SignUpSelectionItemsDTO>> GetSelectionItemsAsync();
}
