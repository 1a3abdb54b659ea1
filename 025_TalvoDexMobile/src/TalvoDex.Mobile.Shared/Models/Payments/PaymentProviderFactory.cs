/*
 * Provides one shared factory that turns a PaymentProvider key into a payment provider service,
 * with PaymentProviderResolver doing the mapping.
 */
using Evmeria.Core.Configuration;
using Evmeria.Core.IoC;
using Evmeria.Core.Mvvm;
using Evmeria.Core.Shared.Factory;

namespace TalvoDex.Mobile.Shared.Models.Payments
{
    public class PaymentProviderFactory : GenericFactory<PaymentProvider, IPaymentProviderService>
    {
        #region Attributtes
        /// <summary>
        /// Lazy delays creating the factory until Instance is first read and, in its default mode,
        /// creates it only once, even when threads race.
        /// </summary>
        private static readonly Lazy<PaymentProviderFactory>
            SingletonInstance = new(() => new PaymentProviderFactory());

        #endregion

        #region Properties
        public static PaymentProviderFactory Instance => SingletonInstance.Value;
        #endregion

        #region Constructors
        private PaymentProviderFactory() : base()
        {
            Resolver = new PaymentProviderResolver();
        }
        #endregion
    }
}
