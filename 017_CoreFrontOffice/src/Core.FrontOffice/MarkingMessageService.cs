/*
 * Requests the active marking messages: the caller's query DTO becomes the payload of a
 * MarkingMessage.GetAllActives request, which is sent through the operation proxy, and the full
 * Response wrapper holding the message collection is returned unchanged.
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
public class MarkingMessageService(IOperationProxy operationProxy) : IMarkingMessageService
{
    private readonly IOperationProxy _operationProxy = operationProxy;

    public async Task<Response<MarkingMessageCollectionResponseDTO>> GetAllActivesAsync(
        MarkingMessageRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.MarkingMessage.GetAllActives, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<MarkingMessageCollectionResponseDTO>(request);
    }
}
