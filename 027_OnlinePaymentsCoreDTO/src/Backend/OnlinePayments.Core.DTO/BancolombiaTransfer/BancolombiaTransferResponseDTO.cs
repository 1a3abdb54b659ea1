/*
 * Adds a Guid TransactionId, a separate string ProviderTransactionId and a PaymentUrl to
 * ResponseBase.
 */
using System;

namespace OnlinePayments.Core.DTO.BancolombiaTransfer
{
    public class BancolombiaTransferResponseDTO : ResponseBase
    {
        public Guid TransactionId { get; set; }

        public string ProviderTransactionId { get; set; }

        public string PaymentUrl { get; set; }
    }
}
