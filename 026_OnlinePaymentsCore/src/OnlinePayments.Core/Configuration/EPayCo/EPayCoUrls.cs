/*
 * Holds the single ePayco endpoint used to create tokens.
 */
namespace OnlinePayments.Core.Configuration.EPayCo;

public class EPayCoUrls
{
    public string CreateTokenUrl { get; set; }
}
