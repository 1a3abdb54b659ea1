/*
 * Sends invoice-payment header operations to a back end through the injected operation proxy:
 * paying a bill, lifting a purchase block and reading a payment status message. All three methods
 * take the same CustomerInvoicePaymentHeaderSaveChangesRequestDTO. Each wraps it in an API request
 * under its own operation name and returns the proxy's Response unchanged. Nothing here orders
 * these calls or keeps state between them, so, for example, checking the status after paying is up
 * to the caller.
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
    /// CustomerInvoicePaymentHeader: aggregate Service
    /// </summary>
    [RegisterDependency]
    public class CustomerInvoicePaymentHeaderService : ICustomerInvoicePaymentHeaderService
    {
        private readonly IOperationProxy _operationProxy;

        /// <summary>
        /// Constructor default
        /// </summary>
        public CustomerInvoicePaymentHeaderService(IOperationProxy operationProxy)
        {
            _operationProxy = operationProxy;
        }

        /// <summary>
        /// Pay bill
        /// </summary>
        /// <param name="queryPersistableRequest">The CustomerInvoicePaymentHeaderSaveChangesRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<CustomerInvoicePaymentHeaderSaveChangesResponseDTO>> PayBillAsync(CustomerInvoicePaymentHeaderSaveChangesRequestDTO queryPersistableRequest)
        {
            // PayBillAsync is the only call here whose result type is the SaveChanges response
            // DTO. The other two come back as CustomerInvoicePaymentHeaderResponseDTO.
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerInvoicePaymentHeader.PayBill, queryPersistableRequest);
            var response = await _operationProxy.ExecuteOperationAsync<CustomerInvoicePaymentHeaderSaveChangesResponseDTO>(request);
            return response;
        }

        /// <summary>
        /// Enable buy customer blocked async
        /// </summary>
        /// <param name="queryPersistableRequest">The CustomerInvoicePaymentHeaderSaveChangesRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<CustomerInvoicePaymentHeaderResponseDTO>> EnableBuyCustomerBlockedAsync(CustomerInvoicePaymentHeaderSaveChangesRequestDTO queryPersistableRequest)
        {
            // This uses the same request type as PayBillAsync. The EnableBuyCustomerBlocked
            // operation name alone selects the action.
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerInvoicePaymentHeader.EnableBuyCustomerBlocked, queryPersistableRequest);
            var response = await _operationProxy.ExecuteOperationAsync<CustomerInvoicePaymentHeaderResponseDTO>(request);
            return response;
        }

        /// <summary>
        /// Get payment status message by customer invoice
        /// </summary>
        /// <param name="queryRequest">The CustomerInvoicePaymentHeaderSaveChangesRequestDTO</param>
        /// <returns>The Response</returns>
        public async Task<Response<CustomerInvoicePaymentHeaderResponseDTO>> GetPaymentStatusMessageByCustomerInvoicePaymentHeaderAsync(CustomerInvoicePaymentHeaderSaveChangesRequestDTO queryRequest)
        {
            // The parameter is named queryRequest, but it is the same SaveChanges request DTO type
            // that the other two methods send.
            var request = ApiHelper.GetNewApiRequest(OperationNames.CustomerInvoicePaymentHeader.GetPaymentStatusMessageByCustomerInvoicePaymentHeader, queryRequest);
            var response = await _operationProxy.ExecuteOperationAsync<CustomerInvoicePaymentHeaderResponseDTO>(request);
            return response;
        }
    }
}
