/*
 * Passes store cart operations to the remote operation proxy: group validation, order replication,
 * recalculation, applying a coupon to a group, reading a saved cart, and fetching dynamic kit
 * information. Each method builds an API request from its operation name and DTO, sends it through
 * the proxy and returns the typed response without inspecting it. The saved-cart read is the only
 * call that has both a blocking and an awaitable version.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice
{
    /// <summary>
    /// Registered with a transient lifespan, unlike the other services in this namespace, whose
    /// attribute carries no lifespan argument.
    /// </summary>
    [RegisterDependency(Lifespan.Transient)]
    public class StoreCartService : IStoreCartService
    {
        private readonly IOperationProxy _operationProxy;

        public StoreCartService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// Validates a cart group on the remote side and returns its verdict without checking it
        /// here.
        /// </summary>
        public async Task<Response<StoreCartGroupValidateResponseDTO>> StoreCartGroupValidationsAsync(StoreCartGroupValidateRequestDTO queryRequest)
        {
            Request request = ApiHelper.GetNewApiRequest(OperationNames.StoreCart.StoreCartGroupValidations, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<StoreCartGroupValidateResponseDTO>(request);
        }

        /// <summary>
        /// Asks the remote operation to replicate an order into a cart.
        /// </summary>
        public async Task<Response<ReplicateStoreCartResponseDTO>> ReplicateOrderAsync(ReplicateStoreCartRequestDTO queryRequest)
        {
            Request request = ApiHelper.GetNewApiRequest(OperationNames.StoreCart.ReplicateOrder, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<ReplicateStoreCartResponseDTO>(request);
        }

        /// <summary>
        /// Sends the cart for recalculation and returns the calculated response to the caller, who
        /// decides how to apply it.
        /// </summary>
        public async Task<Response<StoreCartCalculatedResponseDTO>> RecalculateStoreCartAsync(StoreCartCalculatedRequestDTO queryRequest)
        {
            Request request = ApiHelper.GetNewApiRequest(OperationNames.StoreCart.RecalculateStoreCart, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<StoreCartCalculatedResponseDTO>(request);
        }

        /// <summary>
        /// Applies a coupon at the cart-group level through its own operation name.
        /// </summary>
        public async Task<Response<StoreCartGroupCalculatedResponseDTO>> GroupApplyCouponAsync(StoreCartGroupCalculatedRequestDTO queryRequest)
        {
            Request request = ApiHelper.GetNewApiRequest(OperationNames.StoreCart.GroupApplyCoupon, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<StoreCartGroupCalculatedResponseDTO>(request);
        }

        /// <summary>
        /// Blocking counterpart of GetSavedAsync. It sends the same operation and request.
        /// </summary>
        public Response<StoreCartGetSavedResponseDTO> GetSaved(StoreCartGetSavedRequestDTO queryRequest)
        {
            Request request = ApiHelper.GetNewApiRequest(OperationNames.StoreCart.GetSaved, queryRequest);
            return _operationProxy.ExecuteOperation<StoreCartGetSavedResponseDTO>(request);
        }

        public async Task<Response<StoreCartGetSavedResponseDTO>> GetSavedAsync(StoreCartGetSavedRequestDTO queryRequest)
        {
            Request request = ApiHelper.GetNewApiRequest(OperationNames.StoreCart.GetSaved, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<StoreCartGetSavedResponseDTO>(request);
        }

        /// <summary>
        /// This method get the dynamic kit information
        /// </summary>
        /// <param name="queryRequest">The query request</param>
        /// <returns>The response</returns>
        public async Task<Response<StoreCartDynamicKitInformationResponseDTO>> GetDynamicKitInformationAsync(StoreCartDynamicKitInformationRequestDTO queryRequest)
        {
            // Uses the same build-and-execute pattern as the other cart operations.
            Request request = ApiHelper.GetNewApiRequest(OperationNames.StoreCart.GetDynamicKitInformation, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<StoreCartDynamicKitInformationResponseDTO>(request);
        }
    }
}
