/*
 * Response to saving a payment header. Beside the inherited result it returns the payment status,
 * a status message and a separate payment message, all as strings.
 */
using Evmeria.Core.Api;
using TalvoDex.Core.DTO.Entity;

namespace TalvoDex.Core.DTO
{
    public class CustomerInvoicePaymentHeaderSaveChangesResponseDTO : QueryResponse<CustomerInvoicePaymentHeaderDTO>
    {
        #region Property
        public string InvoicePaymentStatus { get; set; }

        public string InvoicePaymentStatusMessage { get; set; }

        public string InvoicePaymentMessage { get; set; }
        #endregion
    }
}
