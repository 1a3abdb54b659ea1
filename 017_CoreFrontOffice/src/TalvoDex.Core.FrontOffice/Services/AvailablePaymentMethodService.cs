/*
 * Retrieves the payment methods available for a purchase. It wraps the caller's request DTO with
 * the AvailablePaymentMethod.GetAllAvailablePaymentMethods operation name and runs it
 * asynchronously through the injected operation proxy.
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
    [RegisterDependency(typeof(IAvailablePaymentMethodService))]
    public class AvailablePaymentMethodService : IAvailablePaymentMethodService
    {
        private readonly IOperationProxy _operationProxy; 

        public AvailablePaymentMethodService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }        

        public async Task<Response<PurchaseAvailablePaymentMethodCollectionResponseDTO>> GetAllAvailablePaymentMethodsAsync(PurchaseAvailablePaymentMethodRequestDTO queryRequest)
        {
            var request = ApiHelper.GetNewApiRequest(OperationNames.AvailablePaymentMethod.GetAllAvailablePaymentMethods, queryRequest);
            // The reply is read as a collection response and returned inside the proxy's Response
            // wrapper, so the caller receives the wrapper rather than just the list.
            return await _operationProxy.ExecuteOperationAsync<PurchaseAvailablePaymentMethodCollectionResponseDTO>(request);
        }
    }
}
