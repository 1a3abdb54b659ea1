/*
 * Registration customer request contract with two async calls. One checks a pending registration
 * from a RegistrationCustomerRequestDTO, and one saves the pending status from a persistable
 * request. Each returns its own Response-wrapped result.
 */
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using System;
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IRegistrationCustomerRequestService
{
    Task<Evmeria.Core.Api.Response<RegistrationCustomerRequestResponseDTO>> ValidateRegistrationCustomerPendingAsync(RegistrationCustomerRequestDTO queryRequest);
    Task<Evmeria.Core.Api.Response<RegistrationCustomerRequestSaveChangesResponseDTO>> SaveRegistrationCustomerPendingStatusAsync(RegistrationCustomerRequestSaveChangesRequestDTO queryPersistableRequest);
}
