/*
 * Fetches a customer's invoice payment details. It wraps an OpenInvoiceCustomerRequestDTO in an
 * API request under the GetAllCustomerInvoiceByIdentification operation and sends it through the
 * injected operation proxy. The proxy's Response, which carries a collection DTO, is returned
 * unchanged.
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
    /// CustomerInvoicePaymentDetail: aggregate Service
    /// </summary>
    [RegisterDependency]
    public class CustomerInvoicePaymentDetailService : ICustomerInvoicePaymentDetailService
    {
        private readonly IOperationProxy _operationProxy;

        /// <summary>
        /// Constructor default
        /// </summary>
        public CustomerInvoicePaymentDetailService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// Get all customer invoices by identification asyn
        /// </summary>
        /// <param name="queryRequest">The OpenInvoiceCustomerRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<CustomerInvoicePaymentDetailCollectionResponseDTO>> GetAllCustomerInvoiceByIdentificationAsync(OpenInvoiceCustomerRequestDTO queryRequest)
        {
            // The argument is an OpenInvoiceCustomerRequestDTO. Whatever identification it carries
            // is passed through as is, with no null or empty check before the request is built.
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerInvoicePaymentDetail.GetAllCustomerInvoiceByIdentification, queryRequest);
            // This expects a collection DTO, so one request can yield many invoice payment
            // records.
            var response = await _operationProxy.ExecuteOperationAsync<CustomerInvoicePaymentDetailCollectionResponseDTO>(request);
            return response;
        }
    }
}
