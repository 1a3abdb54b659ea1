/*
 * Groups the Paymentez settings: a mobile test flag, credentials, endpoint URLs and the names of
 * allowed payment methods.
 */
using System.Collections.Generic;

namespace OnlinePayments.Core.Configuration.Paymentez;

public class PaymentezConfig
{
    public bool MobileTestMode { get; set; }
    public PaymentezCredentials Credentials { get; set; }

    public PaymentezUrls Urls { get; set; }
    
    public List<string> AllowedPaymentMethods { get; set; }
}
