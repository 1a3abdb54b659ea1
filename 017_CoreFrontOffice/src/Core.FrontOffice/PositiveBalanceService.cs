/*
 * Fetches a positive balance through the CustomerManaged.PositiveBalance operation, which differs
 * from the one PositiveBalanceByCustomerService uses though it yields the same
 * PositiveBalanceReponseDTO. The method has no Async suffix but is asynchronous and returns the
 * full Response wrapper.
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
public class PositiveBalanceService(IOperationProxy operationProxy) : IPositiveBalanceService
{
    private readonly IOperationProxy _operationProxy = operationProxy;
    
    public async Task<Response<PositiveBalanceReponseDTO>> GetPositiveBalance(PositiveBalanceRequestDTO positiveBalanceRequestDTO)
    {
        var request =
            ApiHelper.GetNewApiRequest(OperationNames.CustomerManaged.PositiveBalance, positiveBalanceRequestDTO);
        return await _operationProxy.ExecuteOperationAsync<PositiveBalanceReponseDTO>(request);
    }
}
