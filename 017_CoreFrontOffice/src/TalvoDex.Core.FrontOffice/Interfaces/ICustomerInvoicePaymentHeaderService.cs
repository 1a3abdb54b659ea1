/*
 * Invoice payment header contract whose three async operations all take
 * CustomerInvoicePaymentHeaderSaveChangesRequestDTO. Paying a bill returns a save-changes
 * response. Enabling purchases for a blocked customer and reading the payment status message both
 * return the plain header response.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface ICustomerInvoicePaymentHeaderService
{
    Task<Response<CustomerInvoicePaymentHeaderSaveChangesResponseDTO>> PayBillAsync(CustomerInvoicePaymentHeaderSaveChangesRequestDTO queryPersistableRequest);
    Task<Response<CustomerInvoicePaymentHeaderResponseDTO>> EnableBuyCustomerBlockedAsync(CustomerInvoicePaymentHeaderSaveChangesRequestDTO queryPersistableRequest);
    Task<Response<CustomerInvoicePaymentHeaderResponseDTO>> GetPaymentStatusMessageByCustomerInvoicePaymentHeaderAsync(CustomerInvoicePaymentHeaderSaveChangesRequestDTO queryRequest);
}
