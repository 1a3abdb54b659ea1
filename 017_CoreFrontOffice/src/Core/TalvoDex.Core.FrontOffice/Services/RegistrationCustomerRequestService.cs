using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using System;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice;

/// <summary>
/// Define the contract of the service for the entity RegistrationCustomerRequest
/// </summary>
[RegisterDependency]
public class RegistrationCustomerRequestService : IRegistrationCustomerRequestService
{
    private readonly IOperationProxy _operationProxy;

    /// <summary>
    /// Default constructor of the service
    /// </summary>
    /// <param name="operationProxy">Operation proxy to execute using ServiceProxy or ClientProxy depending of the configuration.</param>
    public RegistrationCustomerRequestService(IOperationProxy operationProxy)
    {
        _operationProxy = operationProxy;
    }

    /// <summary>
    /// Implements server side operation ValidateRegistrationCustomerPending
    /// </summary>
    /// <param name="queryRequest">Query request with search filter and Entity</param>
    /// <returns>Response model with RegistrationCustomerRequestResponseDTO</returns>
    public async Task<Evmeria.Core.Api.Response<RegistrationCustomerRequestResponseDTO>> ValidateRegistrationCustomerPendingAsync(RegistrationCustomerRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.RegistrationCustomerRequest.ValidateRegistrationCustomerPending, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<RegistrationCustomerRequestResponseDTO>(request);
    }

    /// <summary>
    /// Implements server side operation SaveRegistrationCustomerPendingStatus
    /// </summary>
    /// <param name="queryPersistableRequest">Query paged request with search filter and Entity</param>
    /// <returns>Response model with RegistrationCustomerRequestSaveChangesResponseDTO</returns>
    public async Task<Evmeria.Core.Api.Response<RegistrationCustomerRequestSaveChangesResponseDTO>> SaveRegistrationCustomerPendingStatusAsync(RegistrationCustomerRequestSaveChangesRequestDTO queryPersistableRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.RegistrationCustomerRequest.SaveRegistrationCustomerPendingStatus, queryPersistableRequest);
        return await _operationProxy.ExecuteOperationAsync<RegistrationCustomerRequestSaveChangesResponseDTO>(request);
    }

}
