/*
 * Extends the payment contract with read-only access to an IPaymentProviderService, which is
 * itself an IPayment.
 */
using TalvoDex.Mobile.Shared.Services;

namespace TalvoDex.Mobile.Shared.Models.Payments
{
    public interface IPaymentService : IPayment
    {
        IPaymentProviderService PaymentProviderService { get; }
    }
}
