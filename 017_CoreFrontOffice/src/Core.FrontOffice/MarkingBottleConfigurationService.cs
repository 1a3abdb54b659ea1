/*
 * Fetches a marking bottle configuration: the caller's request DTO goes into a
 * MarkingBottle.GetConfiguration operation request, that request is sent through the operation
 * proxy, and the whole Response wrapper comes back rather than just its payload.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice;

[RegisterDependency]
public class MarkingBottleConfigurationService(IOperationProxy operationProxy) : IMarkingBottleConfigurationService
{
    private readonly IOperationProxy _operationProxy = operationProxy;

    public async Task<Response<MarkingBottleConfigurationResponseDTO>> GetConfigurationAsync(
        MarkingBottleConfigurationRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.MarkingBottle.GetConfiguration, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<MarkingBottleConfigurationResponseDTO>(request);
    }
}
