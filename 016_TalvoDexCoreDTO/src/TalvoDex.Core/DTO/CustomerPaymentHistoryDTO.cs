/*
 * One paid-invoice row holding the customer identification and account, the invoice id, document
 * number, date and voucher, and the payment amount, date and voucher.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class CustomerPaymentHistoryDTO
    {
        public string Identification { get; set; }

        public string CustomerAccount { get; set; }

        public string InvoiceId { get; set; }

        public string DocumentNum { get; set; }

        public DateTime InvoiceDate { get; set; }

        public string InvoiceVoucher { get; set; }

        public decimal PaymentAmount { get; set; }

        public DateTime PaymentDate { get; set; }

        public string PaymentVoucher { get; set; }

        /// <summary>
        /// Display text for PaymentAmount. It is set on its own and is not derived from the
        /// decimal, so each writer must keep the two in step.
        /// </summary>
        public string PaymentAmountFormatted { get; set; }
    }
}
