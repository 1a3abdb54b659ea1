/*
 * Pairs the server-side and client-side Paymentez credentials.
 */
namespace OnlinePayments.Core.Configuration.Paymentez;

public class PaymentezCredentials
{
    public PaymentezCredential Server { get; set; }
    public PaymentezCredential Client { get; set; }
}
