/*
 * One electronic-document report row. It holds the acquirer, Cufe, customer account, document
 * number and type, amount, the issue, shipping and signature dates, and the FilePDF and XML
 * contents.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class ElectronicDocumentsItemReportDTO
    {
        public string Acquirer { get; set; }

        public string Cufe { get; set; }

        public string CustomerAccount { get; set; }

        public string DocumentNumber { get; set; }

        public string DocumentType { get; set; }

        public decimal DocumentAmount { get; set; }

        /// <summary>
        /// The three dates are nullable. Each has its own Format string, which is set separately
        /// rather than computed from the date, so a null date may still carry display text.
        /// </summary>
        public DateTime? IssueDate { get; set; }

        public DateTime? ShippingDate { get; set; }

        public DateTime? SignatureDate { get; set; }

        /// <summary>
        /// FilePDF and XML are plain strings, and this class does not fix their encoding.
        /// </summary>
        public string FilePDF { get; set; }

        public string DocumentAmountFormat { get; set; }

        public string IssueDateFormat { get; set; }

        public string ShippingDateFormat { get; set; }

        public string SignatureDateFormat { get; set; }

        public string XML { get; set; }
    }
}
