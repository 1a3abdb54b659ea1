/*
 * Groups the Wompi settings: a day count, endpoint URLs and per-user system definitions.
 */
namespace OnlinePayments.Core.Configuration.Wompi;

public class WompiConfig
{
    public int ExpiredCreditCardInDays { get; set; }

    public WompiUrls Urls { get; set; }

    public WompiSystemDefCollection SystemDefs { get; set; }
}
