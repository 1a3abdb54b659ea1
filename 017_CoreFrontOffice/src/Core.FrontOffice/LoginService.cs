/*
 * Sends a two-factor login request through an operation proxy under the LoginWith2FA.Process2FA
 * operation and returns the full Response wrapper, which leaves the caller to read the outcome
 * from it; the proxy is the only state.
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
public class LoginService(IOperationProxy operationProxy) : ILoginService
{
    private readonly IOperationProxy _operationProxy = operationProxy;

    public async Task<Response<LoginWith2FAResponseDTO>> Process2FAAsync(LoginWith2FARequestDTO queryRequest)
    {
        var request =
            ApiHelper.GetNewApiRequest(OperationNames.LoginWith2FA.Process2FA, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<LoginWith2FAResponseDTO>(request);
    }
}
