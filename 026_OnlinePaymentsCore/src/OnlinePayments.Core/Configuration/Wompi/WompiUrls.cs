/*
 * Holds the Wompi endpoints for payment sources, transactions, web checkout, card tokenization,
 * acceptance tokens, merchant data, Bancolombia transfer and Nequi payments.
 */
namespace OnlinePayments.Core.Configuration.Wompi;

public class WompiUrls
{
    public string PaymentSourcesUrl { get; set; }

    public string TransactionUrl { get; set; }

    public string WebCheckoutUrl { get; set; }

    public string TokenizeCardUrl { get; set; }

    public string AcceptanceTokenUrl { get; set; }

    public string MerchantsUrl { get; set; }

    public string BancolombiaTransferPaymentUrl { get; set; }

    public string NequiPaymentUrl { get; set; }
}
