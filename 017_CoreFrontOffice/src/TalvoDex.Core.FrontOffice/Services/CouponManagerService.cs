/*
 * Retrieves applicable coupons for two contexts, the store view and checkout. Each method builds
 * an API request from its own CouponManager operation name and request DTO and runs it
 * asynchronously through the injected operation proxy. The proxy's typed response is returned
 * unchanged.
 */
using Evmeria.Core.Api.Helpers;
using Evmeria.Core.Shared.Attributes;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using Evmeria.Core.Proxy.Interfaces;
using Evmeria.Core.Api;
using Evmeria.Core.Logger;
using System.Threading.Tasks;

namespace TalvoDex.Core.FrontOffice
{
    [RegisterDependency(typeof(ICouponManagerService))]
    public class CouponManagerService : ICouponManagerService
    {
        private readonly IOperationProxy _operationProxy; 

        public CouponManagerService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        public async Task<Response<ApplicableCouponGetAllInStoreViewResponseDTO>> GetAllInStoreViewAsync(ApplicableCouponGetAllInStoreViewRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.CouponManager.GetAllInStoreView, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<ApplicableCouponGetAllInStoreViewResponseDTO>(request);
        }        

        /// <summary>
        /// Uses different request and response DTO types from GetAllInStoreViewAsync, so the two
        /// calls are not interchangeable even though they take the same steps.
        /// </summary>
        public async Task<Response<ApplicableCouponGetAllInCheckoutResponseDTO>> GetAllInCheckoutAsync(ApplicableCouponGetAllInCheckoutRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.CouponManager.GetAllInCheckout, queryRequest);
            return await _operationProxy.ExecuteOperationAsync<ApplicableCouponGetAllInCheckoutResponseDTO>(request);
        }
    }
}
