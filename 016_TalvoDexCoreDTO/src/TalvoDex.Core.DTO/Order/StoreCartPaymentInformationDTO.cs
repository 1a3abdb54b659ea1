/*
 * Holds how a cart is to be paid: card details or token, method code and enum, installment count,
 * and result URLs.
 */
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.DTO
{
    public class StoreCartPaymentInformationDTO
    {
        public string CreditCardType { get; set; }
        public string CreditCardNumber { get; set; }
        public string PaymentMethodCode { get; set; }
        public PaymentMethodType PaymentMethod { get; set; }
        public string CreditCardToken { get; set; }
        /// <summary>
        /// Defaults to 0 when not set; no range is enforced here.
        /// </summary>
        public int CreditCardInstallments { get; set; }
        /// <summary>
        /// SuccessUrl and FailureUrl are two independent strings, neither required by this type.
        /// </summary>
        public string SuccessUrl { get; set; }
        public string FailureUrl { get; set; }
    }
}
