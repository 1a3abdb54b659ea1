/*
 * Requests a token together with a URL: the caller's request DTO is sent under the
 * GenerateTokenWithUrl operation through the operation proxy, and the whole Response wrapper is
 * returned to the caller rather than only its payload.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO.MoviiRed;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice;

[RegisterDependency]
public class MoviiRedService(IOperationProxy operationProxy) : IMoviiRedService
{
    private readonly IOperationProxy _operationProxy = operationProxy;

    public async Task<Response<MoviiRedResponseDTO>> GenerateTokenWithUrlAsync(MoviiRedRequestDTO queryRequest)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.MoviiRed.GenerateTokenWithUrl, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<MoviiRedResponseDTO>(request);
    }
}
