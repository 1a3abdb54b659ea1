/*
 * Forwards order-manager calls to an operation proxy: validating a process, fetching an order
 * summary, executing a process command and listing external orders. Each method turns its DTO into
 * a request for the matching OrderManager operation with ApiHelper.GetNewApiRequest, awaits
 * ExecuteOperationAsync with the expected response type, and returns the whole Response wrapper.
 * The service holds no state beyond the proxy and enforces no order of calls itself.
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
public class OrderManagerService(IOperationProxy operationProxy) : IOrderManagerService
{
    private readonly IOperationProxy _operationProxy = operationProxy;
    
    public async Task<Response<OrderManagerValidateProcessResponseDTO>> ValidateProcessAsync(
        OrderManagerValidateProcessRequestDTO queryRequest)
    {
        var request =
            ApiHelper.GetNewApiRequest(OperationNames.OrderManager.ValidateProcess, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<OrderManagerValidateProcessResponseDTO>(request);
    }
    
    public async Task<Response<StoreOrderSummaryResponseDTO>> GetOrderSummaryAsync(
        StoreOrderSummaryRequestDTO queryRequest)
    {
        var request =
            ApiHelper.GetNewApiRequest(OperationNames.OrderManager.GetOrderSummary, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<StoreOrderSummaryResponseDTO>(request);
    }
    
    /// <summary>
    /// The parameter is named queryPersistableRequest while the others are named queryRequest, but
    /// it is handled the same way and sent unchanged as the payload.
    /// </summary>
    public async Task<Response<OrderManagerProcessCommandResponseDTO>> ExecuteProcessCommandAsync(
        OrderManagerProcessCommandRequestDTO queryPersistableRequest)
    {
        var request =
            ApiHelper.GetNewApiRequest(OperationNames.OrderManager.ExecuteProcessCommand, queryPersistableRequest);
        return await _operationProxy.ExecuteOperationAsync<OrderManagerProcessCommandResponseDTO>(request);
    }
    
    public async Task<Response<OrderManagerExternalResponseDTO>> GetAllExternalOrderAsync(
        OrderManagerExternalRequestDTO queryRequest)
    {
        var request =
            ApiHelper.GetNewApiRequest(OperationNames.OrderManager.GetAllExternalOrder, queryRequest);
        return await _operationProxy.ExecuteOperationAsync<OrderManagerExternalResponseDTO>(request);
    }
}
