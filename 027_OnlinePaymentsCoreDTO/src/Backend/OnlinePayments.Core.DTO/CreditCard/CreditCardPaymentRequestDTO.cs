/*
 * Credit card charge request that carries the user, the order amount, tax, description and
 * reference, and the card token.
 */
namespace OnlinePayments.Core.DTO.CreditCard
{
    public class CreditCardPaymentRequestDTO : PaymentRequestBase
    {
        public string UserId { get; set; }

        public string UserEmail { get; set; }

        public decimal OrderAmount { get; set; }

        public string OrderDescription { get; set; }

        public string OrderDevReference { get; set; }

        public decimal OrderTax { get; set; }

        public string CardToken { get; set; }

        /// <summary>
        /// Installments is 1 unless the caller sets another value.
        /// </summary>
        public int Installments { get; set; } = 1;
    }
}
