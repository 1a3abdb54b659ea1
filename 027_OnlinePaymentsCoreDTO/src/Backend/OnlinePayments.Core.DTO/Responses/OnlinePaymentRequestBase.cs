namespace OnlinePayments.Core.DTO
{
    /// <summary>
    /// A request to the online payments service about <typeparamref name="TEntity"/>, made through a payment provider.
    /// </summary>
    public class OnlinePaymentRequestBase<TEntity> : IOnlinePaymentRequestBase
    {
        public string PaymentProviderId { get; set; }
        public string Token { get; set; }
    }

    public class PaymentRequestBase : OnlinePaymentRequestBase<PaymentRequestBase>
    {
        public virtual bool Validate(ref string messages)
        {
            messages = string.IsNullOrEmpty(PaymentProviderId) ? "PaymentProviderId is required" + Environment.NewLine : string.Empty;

            return messages.Length.Equals(0);
        }
    }

    public class VirtualWalletRequestBase : PaymentRequestBase
    {
    }
}
