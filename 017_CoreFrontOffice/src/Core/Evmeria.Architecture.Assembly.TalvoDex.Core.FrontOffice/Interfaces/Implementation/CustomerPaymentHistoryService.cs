/*
 * Retrieves a customer's payment history. The single method wraps a
 * CustomerPaymentHistoryRequestDTO in an API request under the CustomerPaymentHistory.GetAll
 * operation. It awaits the request through the injected operation proxy and returns the Response,
 * which carries a collection DTO, without inspecting it.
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
    /// <summary>
    /// CustomerPaymentHistory: aggregate Service
    /// </summary>
    [RegisterDependency]
    public class CustomerPaymentHistoryService : ICustomerPaymentHistoryService
    {
        private readonly IOperationProxy _operationProxy;

        /// <summary>
        /// Constructor default
        /// </summary>
        public CustomerPaymentHistoryService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// Get All CustomerPaymentHistory
        /// </summary>
        /// <param name="queryRequest">The CustomerPaymentHistoryRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<CustomerPaymentHistoryCollectionResponseDTO>> GetAllAsync(CustomerPaymentHistoryRequestDTO queryRequest)
        {
            // The request DTO is forwarded as given. This method adds no criteria or defaults of
            // its own.
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerPaymentHistory.GetAll, queryRequest);
            var response = await _operationProxy.ExecuteOperationAsync<CustomerPaymentHistoryCollectionResponseDTO>(request);
            return response;
        }
    }
}
