/*
 * Retrieves marking specs by sending the caller's MarkingSpecsRequestDTO as the payload of a
 * MarkingSpecs.GetAll request through the operation proxy and returning the whole Response wrapper
 * that holds the specs collection.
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
public class MarkingSpecsService(IOperationProxy operationProxy) : IMarkingSpecsService
{
    private readonly IOperationProxy _operationProxy = operationProxy;

    public async Task<Response<MarkingSpecsCollectionResponseDTO>> GetAllAsync(MarkingSpecsRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.MarkingSpecs.GetAll, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<MarkingSpecsCollectionResponseDTO>(request);
    }
}
