/*
 * Exposes three asynchronous queries for a store account's order summaries: tracking, detail and
 * last orders. Each method wraps its request DTO in an API request named for its operation and
 * passes it to the operation proxy. It returns the typed response unchanged. No state is held
 * apart from the proxy.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice
{
    [RegisterDependency]
    public class StoreAccountOrderService : IStoreAccountOrderService
    {
        private readonly IOperationProxy _operationProxy;

        public StoreAccountOrderService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// Returns tracking summary cards for the orders selected by the request.
        /// </summary>
        public async Task<Response<OrderTrackingSummaryCardCollectionResponseDTO>> GetAllOrderTrackingSummaryAsync(OrderTrackingSummaryCardRequestDTO queryRequest)
        {
            Request request = ApiHelper.GetNewApiRequest(OperationNames.StoreAccountOrder.GetAllOrderTrackingSummary, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<OrderTrackingSummaryCardCollectionResponseDTO>(request);
        }

        /// <summary>
        /// Returns detail summary cards through a separate operation name with its own request and
        /// response types.
        /// </summary>
        public async Task<Response<OrderDetailSummaryCardCollectionResponseDTO>> GetAllOrderDetailSummaryAsync(OrderDetailSummaryCardRequestDTO queryRequest)
        {
            Request request = ApiHelper.GetNewApiRequest(OperationNames.StoreAccountOrder.GetAllOrderDetailSummary, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<OrderDetailSummaryCardCollectionResponseDTO>(request);
        }

        /// <summary>
        /// Returns summary cards for the most recent orders.
        /// </summary>
        public async Task<Response<OrderSummaryCardCollectionResponseDTO>> GetAllLastOrderSummaryAsync(OrderSummaryCardRequestDTO queryRequest)
        {
            Request request = ApiHelper.GetNewApiRequest(OperationNames.StoreAccountOrder.GetAllLastOrderSummary, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<OrderSummaryCardCollectionResponseDTO>(request);
        }

    }
}
