/*
 * Holds the Paymentez endpoints for link-to-pay, listing cards, card payment and card deletion.
 */
namespace OnlinePayments.Core.Configuration.Paymentez;

public class PaymentezUrls
{
    public string LinkToPayUrl { get; set; }

    public string GetCardsUrl { get; set; }

    public string CreditCardPaymentUrl { get; set; }

    public string DeleteCredirCardUrl { get; set; }
}
