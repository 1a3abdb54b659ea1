/*
 * Davivienda confirmation result with date, status, approval number and authorization id, plus
 * error and extra-information text.
 */
using System;

namespace OnlinePayments.Core.DTO.Davivienda
{
    public class DaviviendaConfirmationResponseDTO : ResponseBase
    {
        public DateTime TransactionDate { get; set; }

        public string Status { get; set; }

        public string ApprovalNumber { get; set; }

        public string AuthorizationTransactionId { get; set; }

        public string ErrorMessage { get; set; }

        public string MoreInformation { get; set; }
    }
}
