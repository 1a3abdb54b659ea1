/*
 * Root of the payment configuration section loaded by PaymentConfigurationHelper. It holds a
 * sandbox flag plus one settings object each for Paymentez, Wompi, Davivienda and ePayco.
 */
using OnlinePayments.Core.Configuration.Davivienda;
using OnlinePayments.Core.Configuration.EPayCo;
using OnlinePayments.Core.Configuration.Paymentez;
using OnlinePayments.Core.Configuration.Wompi;

namespace OnlinePayments.Core.Configuration;

public class PaymentProviderSettings
{
    public bool Sandbox { get; set; }
    public PaymentezConfig Paymentez { get; set; }
    public WompiConfig Wompi { get; set; }
    public DaviviendaConfig Davivienda { get; set; }
    public EPayCoConfig EPayCo { get; set; }
}
