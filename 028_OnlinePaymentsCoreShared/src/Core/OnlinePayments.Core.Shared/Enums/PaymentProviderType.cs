/*
 * Each provider member carries its identifier as its Description text, which PaymentProviderHelper
 * reads back: GetProvider matches an incoming string against it ignoring case, and GetProviderId
 * parses it with Guid.Parse.
 */
using System.ComponentModel;

namespace OnlinePayments.Core.Shared
{
    /// <summary>
    /// Define las distintas pasarelas configuradas en la BD.
    /// </summary>
    public enum PaymentProviderType
    {
        [Description("00000000-0000-0000-0000-000000000000")]
        Undefined,
        [Description("646A86D9-FD77-E911-A17C-38BAF881AE80")]
        Paymentez,
        [Description("FB8B7BEB-FD77-E911-A17C-38BAF881AE80")]
        EPayCo,
        [Description("EB11A3E0-FD77-E911-A17C-38BAF881AE80")]
        PayU,
        [Description("91249985-2C5F-EA11-9601-04D3B0AD8EFE")]
        Wompi,
        [Description("766E30C2-A43D-4554-958A-ABC15E8A09FA")]
        Davivienda,

    }
}
