/*
 * Retrieves marking specs types by sending the caller's MarkingSpecsTypeRequestDTO as the payload
 * of a MarkingSpecsType.GetAll request through the operation proxy, then returning the full
 * Response wrapper around the type collection.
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
public class MarkingSpecsTypeService(IOperationProxy operationProxy) : IMarkingSpecsTypeService
{
    private readonly IOperationProxy _operationProxy = operationProxy;

    public async Task<Response<MarkingSpecsTypeCollectionResponseDTO>> GetAllAsync(
        MarkingSpecsTypeRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.MarkingSpecsType.GetAll, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<MarkingSpecsTypeCollectionResponseDTO>(request);
    }
}
