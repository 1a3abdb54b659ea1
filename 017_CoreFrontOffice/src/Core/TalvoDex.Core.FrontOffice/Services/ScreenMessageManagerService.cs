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
/// Define the contract of the service for the entity ScreenMessageManager
/// </summary>
[RegisterDependency]
public class ScreenMessageManagerService : IScreenMessageManagerService
{
    private readonly IOperationProxy _operationProxy;

    /// <summary>
    /// Default constructor of the service
    /// </summary>
    /// <param name="operationProxy">Operation proxy to execute using ServiceProxy or ClientProxy depending of the configuration.</param>
    public ScreenMessageManagerService(IOperationProxy operationProxy)
    {
        _operationProxy = operationProxy;
    }

    /// <summary>
    /// Implements server side operation GetFullInformation
    /// </summary>
    /// <param name="queryRequest">Query request with search filter and Full Information</param>
    /// <returns>ScreenMessageFullInformationResponseDTO: Full Information</returns>
    public async Task<Evmeria.Core.Api.Response<ScreenMessageFullInformationResponseDTO>> GetFullInformationAsync(ScreenMessageFullInformationRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(TalvoDex.Core.Shared.OperationNames.ScreenMessageManager.GetFullInformation, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<ScreenMessageFullInformationResponseDTO>(request);
    }

}
