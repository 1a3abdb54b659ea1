/*
 * Loads the PaymentProviderSettings configuration section once, in the static constructor, before
 * first use. It exposes the section through a static property that only that constructor sets.
 */
namespace OnlinePayments.Core.Configuration;

public static class PaymentConfigurationHelper
{
    private const string _SECTIONKEY = "PaymentProviderSettings";

    public static PaymentProviderSettings ProviderSettings { get; private set; }

    static PaymentConfigurationHelper()
    {
        ProviderSettings = Evmeria.Core.Configuration.ConfigurationManager.GetSection<PaymentProviderSettings>(_SECTIONKEY);
    }
}
