using System;
using System.Collections.Generic;
using Evmeria.Core.Extensions;
using System.Linq;
using Evmeria.Core.Exception;
using System.ComponentModel;
using Evmeria.Core.Configuration;

namespace OnlinePayments.Core.Shared.Helpers
{
    public static class PaymentProviderHelper
    {

        #region Private Fields

        private const String _DEFAULTKEY = "PaymentProviderId";
        private const String _PAYMENTTOKENKEY = "OnlinePaymentsToken";

        // [Se incluye una propiedad de respaldo para defaultPaymentProviderId]
        // [05-May-23] ->Invocación repetitiva desde Resolvers, aplica cache ppara optimizar ciclos de ejecución.
        private static String _paymentProviderId;
        private static String _onlinePaymentsToken;

        #endregion

        /// <summary>
        /// Template to get the provider type from the provider guid stored in the BD
        /// </summary>
        /// <param name="providerId"></param>
        /// <returns></returns>
        public static PaymentProviderType GetProvider(String providerId)
        {
            var result = GetPaymentProviders().Where(item => item.GetCustomAttribute<DescriptionAttribute>(true).Description.Equals(providerId, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();

            return result;
        }

        /// <summary>
        /// Returns the provider's Id (Guid) by his Type
        /// </summary>
        /// <param name="paymentProvider"></param>
        /// <returns></returns>
        public static Guid GetProviderId(PaymentProviderType paymentProvider)
        {
            var providerId = GetPaymentProviderId(paymentProvider);

            // Convert Guid String to Guid type
            var result = Guid.Parse(providerId);

            return result;
        }

        /// <summary>
        /// Returns the list of payment providers Id (Guid)
        /// </summary>
        /// <returns></returns>
        public static List<Guid> GetPaymentProviderIdCollection()
        {
            var result = GetPaymentProviders().Where(p => p.Equals(PaymentProviderType.Undefined).Equals(false)).Select(p => GetProviderId(p)).ToList();
            return result;
        }

        /// <summary>
        /// Returns a list of payment providers, filtering the undefined provider
        /// </summary>
        /// <returns></returns>
        public static List<PaymentProviderType> GetPaymentProviderCollection()
        {
            var result = GetPaymentProviders().Where(p => p.Equals(PaymentProviderType.Undefined).Equals(false)).ToList();
            return result;
        }

        public static String GetPaymentProviderId(PaymentProviderType paymentProviderType)
        {
            return paymentProviderType.GetCustomAttribute<DescriptionAttribute>(true).Description;
        }

        #region Private Methods

        private static IEnumerable<PaymentProviderType> GetPaymentProviders()
        {
            return Enum.GetValues(typeof(PaymentProviderType)).Cast<PaymentProviderType>();
        }

        #endregion

        // [Se incluye una propiedad de respaldo para defaultPaymentProviderId]
        // [05-May-23] ->Invocación repetitiva desde Resolvers, aplica cache ppara optimizar ciclos de ejecución.

        public static String DefaultPaymentProviderId
        {
            get
            {

                if (_paymentProviderId.IsNullOrEmpty().Equals(false))
                {
                    return _paymentProviderId;
                }

                _paymentProviderId = DefaultId ?? throw new EvmeriaException("Was not possible to fecht the Payment Provider, please check the PaymentProviders section in the AppConfig. The PaymentProviderId payment provider name must be in the collection.");

                return _paymentProviderId;

            }
        }
        public static String OnlinePaymentsToken
        {
            get
            {

                if (!_onlinePaymentsToken.IsNullOrEmpty())
                {
                    return _onlinePaymentsToken;
                }

                _onlinePaymentsToken = Token ?? throw new EvmeriaException("Was not possible to fecht the Payment Token, please check the AppConfig file and add the 'OnlinePaymentsToken' property.");

                return _onlinePaymentsToken;

            }
        }

        // Settings tags.
        public static String DefaultId { get; } = ConfigurationManager.AppSettings[_DEFAULTKEY];
        public static String PayUId { get; } = GetPaymentProviderId(PaymentProviderType.PayU);
        public static String EPayCoId { get; } = GetPaymentProviderId(PaymentProviderType.EPayCo);
        public static String PaymentezId { get; } = GetPaymentProviderId(PaymentProviderType.Paymentez);
        public static String WompiId { get; } = GetPaymentProviderId(PaymentProviderType.Wompi);
        public static String DaviviendaId { get; } = GetPaymentProviderId(PaymentProviderType.Davivienda);
        public static String Token { get; } = ConfigurationManager.AppSettings[_PAYMENTTOKENKEY];
    }
}
