/*
 * Request type that adds a Guid transaction identifier and an Otp string to the request base typed
 * by the purchase request.
 */
using System;

namespace OnlinePayments.Core.DTO.Davivienda
{
    public class DaviviendaConfirmationRequestDTO : OnlinePaymentRequestBase<DaviviendaPurchaseRequestDTO>
    {
        public Guid TransactionId { get; set; }

        public string Otp { get; set; }
    }
}
