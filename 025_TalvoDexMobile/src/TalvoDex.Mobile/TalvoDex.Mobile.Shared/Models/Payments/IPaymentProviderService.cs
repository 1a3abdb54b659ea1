/*
 * Extends the payment contract with a parameterless RaiseOnCardAddedEvent member.
 */
namespace TalvoDex.Mobile.Shared.Models.Payments
{
    public interface IPaymentProviderService : IPayment
    {
        void RaiseOnCardAddedEvent();
    }
}
