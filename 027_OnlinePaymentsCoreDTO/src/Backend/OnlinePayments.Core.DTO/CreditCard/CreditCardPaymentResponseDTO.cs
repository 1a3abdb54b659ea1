/*
 * Result of a credit card charge. It extends ResponseBase with transaction fields followed by card
 * fields.
 */
using System;

namespace OnlinePayments.Core.DTO.CreditCard
{
    public class CreditCardPaymentResponseDTO : ResponseBase
    {
        /// <summary>
        /// Guid is a value type, so this reads as Guid.Empty when never set.
        /// </summary>
        public Guid TransactionId { get; set; }

        public string TransactionStatus { get; set; }

        /// <summary>
        /// If never set, this reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime TransactionPaymentDate { get; set; }

        public decimal TransactionAmount { get; set; }

        public string TransactionAuthorizationCode { get; set; }

        public int TransactionInstallments { get; set; }

        public string TransactionDevReference { get; set; }

        public string TransactionMessage { get; set; }

        public string TransactionCarrierCode { get; set; }

        public string ProviderTransactionId { get; set; }

        /// <summary>
        /// This detail is an int, while TransactionStatus is text.
        /// </summary>
        public int TransactionStatusDetail { get; set; }

        public string CardBin { get; set; }

        public string CardStatus { get; set; }

        public string CardToken { get; set; }

        public string CardExpiryYear { get; set; }

        public string CardExpiryMonth { get; set; }

        public string CardTransactionReference { get; set; }

        public string CardType { get; set; }

        public string CardNumber { get; set; }

        public string CardOrigin { get; set; }
    }
}
