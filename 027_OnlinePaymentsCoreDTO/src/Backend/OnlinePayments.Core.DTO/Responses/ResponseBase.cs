/*
 * Declares an interface that requires settable PaymentProviderId and Token strings.
 */
namespace OnlinePayments.Core.DTO
{
    public interface IOnlinePaymentRequestBase 
    {
        string PaymentProviderId { get; set; }
        string Token { get; set; }
    }
}
