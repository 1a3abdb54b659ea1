/*
 * Davivienda purchase request with a Guid transaction id, a decimal amount, and the customer's
 * document number and type, name and email.
 */
using System;

namespace OnlinePayments.Core.DTO.Davivienda
{
    public class DaviviendaPurchaseRequestDTO : OnlinePaymentRequestBase<DaviviendaPurchaseRequestDTO>
    {
        public Guid TransactionId { get; set; }

        public decimal Amount { get; set; }

        public string DocumentNumber { get; set; }

        public string DocumentType { get; set; }

        public string CustomerName { get; set; }

        public string CustomerEmail { get; set; }
    }
}
