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
/// Define the contract of the service for the entity RegistrationBusinessUnitByBusinessType
/// </summary>
[RegisterDependency]
public class RegistrationBusinessUnitByBusinessTypeService : IRegistrationBusinessUnitByBusinessTypeService
{
    private readonly IOperationProxy _operationProxy;

    /// <summary>
    /// Default constructor of the service
    /// </summary>
    /// <param name="operationProxy">Operation proxy to execute using ServiceProxy or ClientProxy depending of the configuration.</param>
    public RegistrationBusinessUnitByBusinessTypeService(IOperationProxy operationProxy)
    {
        _operationProxy = operationProxy;
    }

    /// <summary>
    /// Implements server side operation GetAllWithBusinessUnitAndBusinessType
    /// </summary>
    /// <param name="queryRequest">Query request with search filter and GetAllWithBusinessUnitAndBusinessType</param>
    /// <returns>GetAllWithBusinessUnitAndBusinessType</returns>
    public async Task<Evmeria.Core.Api.Response<RegistrationBusinessUnitByBusinessTypeCollectionResponseDTO>> GetAllWithBusinessUnitAndBusinessTypeAsync(RegistrationBusinessUnitByBusinessTypeRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.RegistrationBusinessUnitByBusinessType.GetAllWithBusinessUnitAndBusinessType, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<RegistrationBusinessUnitByBusinessTypeCollectionResponseDTO>(request);
    }

}
