/*
 * Maps each supported PaymentProvider value to its service, which is resolved from the dependency
 * locator; the extra parameters are ignored.
 */
using Evmeria.Core.IoC;
using Evmeria.Core.Shared.Factory;

namespace TalvoDex.Mobile.Shared.Models.Payments
{
    public class PaymentProviderResolver : IFactoryResolver<PaymentProvider, IPaymentProviderService>
    {
        public IPaymentProviderService Resolve(PaymentProvider key, params object[] parameters)
        {
            // Undefined is a valid key and selects the default payment service; any other unlisted
            // value, such as an integer cast to the enum, throws FactoryResolverException naming
            // that key.
            switch (key)
            {
                case PaymentProvider.Paymentez:
                    return DependencyLocator.GetInstance<PaymentezService>();

                case PaymentProvider.Wompi:
                    return DependencyLocator.GetInstance<WompiService>();

                case PaymentProvider.Undefined:
                    return DependencyLocator.GetInstance<DefaultPaymentService>();

                default:
                    throw new FactoryResolverException($"The configred provider {key} is not valid. Please review the appsettings file and provide a valid value in the PaymentProvider key.");
            }
        }
    }
}
