/*
 * One async query that lists registration business units by business type and returns a
 * Response-wrapped collection for the given request.
 */
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using System;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IRegistrationBusinessUnitByBusinessTypeService
{
    Task<Evmeria.Core.Api.Response<RegistrationBusinessUnitByBusinessTypeCollectionResponseDTO>> GetAllWithBusinessUnitAndBusinessTypeAsync(RegistrationBusinessUnitByBusinessTypeRequestDTO queryRequest);
}
