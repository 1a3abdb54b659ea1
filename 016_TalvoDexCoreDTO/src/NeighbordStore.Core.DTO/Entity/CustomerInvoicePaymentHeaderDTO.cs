/*
 * Header of a customer invoice payment: total value, payment status and transaction, cash-receipt
 * data, email flag and payment date, with its invoice lines in CustomerInvoicePaymentDetail.
 */
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO.Entity
{
    public class CustomerInvoicePaymentHeaderDTO
    {
        /// <summary>
        /// The constructor starts the detail collection as an empty list so lines can be added
        /// without a null check. The public setter can still replace the list, including with null.
        /// </summary>
        public CustomerInvoicePaymentHeaderDTO()
        {
            CustomerInvoicePaymentDetail = new  List<CustomerInvoicePaymentDetailDTO>();
        }

        public Guid Id { get; set; }
        public int DocumentCr { get; set; }
        public string BusinessName { get; set; }
        public decimal TotalPaymentValue { get; set; }
        public string PaymentStatus { get; set; }
        public string PaymentStatusMessage { get; set; }
        public Guid? PaymentTransactionId { get; set; }
        public string PaymentTransactionMessage { get; set; }
        public Guid? SystemDefId { get; set; }
        /// <summary>
        /// CashReceiptRetryCount is a plain int, and nothing in this class limits it.
        /// </summary>
        public int CashReceiptRetryCount { get; set; }
        public string CashReceiptId { get; set; }
        public DateTime? CashReceiptDate { get; set; }
        public bool EmailSended { get; set; }
        public string Email { get; set; }
        public string Url { get; set; }
        public DateTime PaymentDate { get; set; }
        public bool IsDeleted { get; set; }
        public ICollection<CustomerInvoicePaymentDetailDTO> CustomerInvoicePaymentDetail { get; set; }
    }
}
