/*
 * Single payment-header query response. Beside the inherited result it adds three boolean flags:
 * one for buying while the customer is blocked, one for successful payment and one for pending
 * payment.
 */
using Evmeria.Core.Api;
using TalvoDex.Core.DTO.Entity;

namespace TalvoDex.Core.DTO
{
    public class CustomerInvoicePaymentHeaderResponseDTO:QueryResponse<CustomerInvoicePaymentHeaderDTO>
    {
        #region Property
        public bool EnableBuyCustomerBlocked { get; set; }

        public bool SuccessfulPayment { get; set; }

        public bool PendingPayment { get; set; }
        #endregion
    }
}
