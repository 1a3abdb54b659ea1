namespace OnlinePayments.Core.Shared.Extensions
{
    /// <summary>
    /// Provides extension methods for the TransactionStatus enumeration.
    /// </summary>
    public static class TransactionStatusExtensions
    {
        /// <summary>
        /// Determines whether a transaction is in a final state.
        /// </summary>
        public static bool IsFinal(this TransactionStatus status)
        {
            switch (status)
            {
                case TransactionStatus.TCR:
                case TransactionStatus.TCE:
                case TransactionStatus.TDU:
                case TransactionStatus.TCP:
                case TransactionStatus.TUD:
                    return false;

                case TransactionStatus.TCS:
                case TransactionStatus.TCA:
                case TransactionStatus.TRJ:
                case TransactionStatus.TAB:
                    return true;

                default:
                    return false; // Consider other cases as not final by default.
            }
        }
    }

}
