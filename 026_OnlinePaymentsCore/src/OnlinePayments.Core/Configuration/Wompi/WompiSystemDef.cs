/*
 * Describes one Wompi system definition: its user name, credentials, default customer and shipping
 * data, and a free-form string dictionary of extra values.
 */
using System.Collections.Generic;

namespace OnlinePayments.Core.Configuration.Wompi;

public class WompiSystemDef
{
    public string UserName { get; set; }

    public WompiCredentials Credentials { get; set; }

    public WompiCustomerData DefaultCustomerData { get; set; }

    public WompiShippingAddress DefaultShippingAddress { get; set; }
    public Dictionary<string, string> Extra { get; set; }
}
