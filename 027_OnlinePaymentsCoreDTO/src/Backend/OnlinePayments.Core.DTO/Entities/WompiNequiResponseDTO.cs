/*
 * Flat record of a Wompi Nequi transaction. It is keyed by a Guid Id that is distinct from the
 * string TransactionId, and stores amount, status, customer, payment-source and link details as
 * plain fields.
 */
using System;

namespace OnlinePayments.Core.DTO.Entity
{
    public class WompiNequiResponseDTO
    {
        public Guid Id{get;set;}
        public string TransactionId { get; set; }
        public DateTime TransactionCreatedAt { get; set; }
        /// <summary>
        /// Nullable, unlike TransactionCreatedAt, so this can stay null when no finalization time
        /// is known.
        /// </summary>
        public DateTime? TransactionFinalizedAt { get; set; }
        /// <summary>
        /// The amount is held as a decimal, not as an integer type.
        /// </summary>
        public decimal TransactionAmountInCents { get; set; }
        public string TransactionReference { get; set; }
        public string TransactionCustomerEmail { get; set; }
        public string TransactionCurrency { get; set; }
        public string TransactionPaymentMethodType { get; set; }
        public string TransactionPhoneNumberAccount { get; set; }
        public string TransactionStatus { get; set; }
        public string TransactionStatusMessage { get; set; }
        public string TransactionShippingAddress { get; set; }
        public string TransactionRedirectUrl { get; set; }
        public string TransactionPaymentSourceId { get; set; }
        public string TransactionPaymentLinkId { get; set; }
        /// <summary>
        /// Customer data is kept as a single string, not as a structured object.
        /// </summary>
        public string TransactionCustomerData { get; set; }
        public string TransactionBillId { get; set; }
        public bool IsDeleted { get; set; }
    }
}
