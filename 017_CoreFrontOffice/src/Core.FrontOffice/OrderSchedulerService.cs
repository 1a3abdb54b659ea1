/*
 * Lists order schedulers through the Trade.GetOrderSchedulerList operation. The includeDeleted
 * flag, false unless the caller passes true, is itself the request payload, and the full Response
 * wrapper comes back from the operation proxy.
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
public class OrderSchedulerService(IOperationProxy operationProxy) : IOrderSchedulerService
{
    private readonly IOperationProxy _operationProxy = operationProxy;

    public async Task<Response<OrderSchedulerCollectionDTO>> GetAllSchedulerAsync(
        bool includeDeleted = false)
    {
        var request = ApiHelper.GetNewApiRequest(OperationNames.Trade.GetOrderSchedulerList,includeDeleted);
        return await _operationProxy.ExecuteOperationAsync<OrderSchedulerCollectionDTO>(request);
    }
}
