/*
 * Names the card to delete by its token together with a UserId.
 */
namespace OnlinePayments.Core.DTO.CreditCard
{
    public class DeleteCreditCardRequestDTO : OnlinePaymentRequestBase<DeleteCreditCardRequestDTO>
    {
        public string CreditCardToken { get; set; }

        public string UserId { get; set; }
    }
}
