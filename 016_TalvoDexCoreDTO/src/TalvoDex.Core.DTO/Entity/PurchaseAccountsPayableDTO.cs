/*
 * Extends AvailablePaymentMethodDTO with a PaymentMethodType, the available amount, and that
 * amount as formatted text.
 */
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.DTO.Entity
{
    public class PurchaseAvailablePaymentMethodDTO : AvailablePaymentMethodDTO
    {
        public PaymentMethodType PaymentMethodType { get; set; }
        public decimal AvailableValue { get; set; }
        public string AvailableValueFormatted { get; set; }
    }
}
