/*
 * Davivienda purchase response carrying the transaction Guid, an error message and an Otp string.
 */
using System;

namespace OnlinePayments.Core.DTO.Davivienda
{
    public class DaviviendaPurchaseResponseDTO : ResponseBase
    {
        public Guid TransactionId { get; set; }

        public string MessageError { get; set; }

        public string Otp { get; set; }
    }
}
