/*
 * Holds the Davivienda endpoint addresses for authentication, purchase, one-time password,
 * confirmation and Daviplata payment calls.
 */
namespace OnlinePayments.Core.Configuration.Davivienda;

public class DaviviendaUrls
{
    public string DaviplataPaymentUrl { get; set; }
    public string AuthenticationUrl { get; set; }
    public string PurchaseUrl { get; set; }
    public string OtpUrl { get; set; }
    public string ConfirmationUrl { get; set; }
}
