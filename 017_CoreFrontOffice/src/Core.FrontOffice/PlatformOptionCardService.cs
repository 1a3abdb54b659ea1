/*
 * Fetches all platform option cards, but the request goes under OperationNames.MenuBar.GetAll
 * rather than an operation named after option cards, and the caller receives the full Response
 * wrapper from the operation proxy.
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
public class PlatformOptionCardService(IOperationProxy operationProxy) : IPlatformOptionCardService
{
    private readonly IOperationProxy _operationProxy = operationProxy;

    public async Task<Response<PlatformOptionCardCollectionResponseDTO>> GetAllAsync(
        PlatformOptionCardRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.MenuBar.GetAll, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<PlatformOptionCardCollectionResponseDTO>(request);
    }
}
