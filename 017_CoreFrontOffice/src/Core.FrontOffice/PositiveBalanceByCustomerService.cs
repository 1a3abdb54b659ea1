/*
 * Fetches a customer's positive balance by sending the caller's request DTO as the payload of the
 * PositiveBalanceByCustomer.GetPositiveBalanceByCustomer operation through the operation proxy. It
 * returns the full Response wrapper around a PositiveBalanceReponseDTO, the same response type
 * PositiveBalanceService uses.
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
public class PositiveBalanceByCustomerService(IOperationProxy operationProxy) : IPositiveBalanceByCustomerService
{
    private readonly IOperationProxy _operationProxy = operationProxy;

    public async Task<Response<PositiveBalanceReponseDTO>> GetPositiveBalanceByCustomerAsync(
        PositiveBalanceByCustomerRequestDTO queryRequest)
    {
        var request =
            ApiHelper.GetNewApiRequest(OperationNames.PositiveBalanceByCustomer.GetPositiveBalanceByCustomer,
                queryRequest);
        return await _operationProxy.ExecuteOperationAsync<PositiveBalanceReponseDTO>(request);
    }
}
