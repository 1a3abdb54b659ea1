/*
 * One invoice line within a customer invoice payment, linked to its header through
 * CustomerInvoicePaymentHeaderId and the CustomerInvoicePaymentHeader reference. It holds the
 * invoice amount, balance and paid value, the due date, the early-payment data and day counts,
 * along with preformatted strings and flags for display.
 */
using System;

namespace TalvoDex.Core.DTO.Entity
{
    public class CustomerInvoicePaymentDetailDTO
    {
        public Guid Id { get; set; }
        public Guid CustomerInvoicePaymentHeaderId { get; set; }
        public string Document { get; set; }
        public string Identification { get; set; }
        public string ReferenceCode { get; set; }
        public string Invoice { get; set; }
        public DateTime InvoiceDate { get; set; }
        public decimal InvoiceAmount { get; set; }
        public decimal InvoiceBalance { get; set; }
        public decimal InvoicePaid { get; set; }
        public DateTime InvoiceDatedue { get; set; }
        /// <summary>
        /// The early-payment date and discount are both nullable, so an invoice can have neither.
        /// </summary>
        public DateTime? InvoiceDatePp { get; set; }
        public decimal? InvoiceDiscountPp { get; set; }
        public string SalesAreaCode { get; set; }
        public string AdvisorCode { get; set; }
        public string AdvisorName { get; set; }
        public string CounterPart { get; set; }
        public int TermDays { get; set; }
        public int DateDays { get; set; }
        public int ExpireDays { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime? CreatedAt { get; set; }
        public CustomerInvoicePaymentHeaderDTO CustomerInvoicePaymentHeader { get; set; }

        /// <summary>
        /// Formatted text for the balance and discount is stored next to the decimal values; this
        /// class does not derive it from them.
        /// </summary>
        public string InvoiceBalanceFormatted { get; set; }
        public string InvoiceDiscountPpFormatted { get; set; }
        public bool InvoiceBlocked { get; set; }
        public bool ApplyEarlyPaymentDiscount { get; set; }
        public string PaymentStatusMassage { get; set; }
    }
}
