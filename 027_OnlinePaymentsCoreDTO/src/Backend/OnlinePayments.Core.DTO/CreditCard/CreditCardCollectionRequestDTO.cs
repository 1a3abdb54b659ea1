/*
 * Passes itself as the type argument to OnlinePaymentRequestBase and adds a UserId.
 */
namespace OnlinePayments.Core.DTO.CreditCard
{
    public class CreditCardCollectionRequestDTO : OnlinePaymentRequestBase<CreditCardCollectionRequestDTO>
    {      
        public string UserId { get; set; }
    }
}
