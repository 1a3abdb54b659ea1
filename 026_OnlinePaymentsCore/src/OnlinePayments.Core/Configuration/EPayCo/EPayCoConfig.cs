/*
 * Pairs the ePayco API credentials with its endpoint URLs.
 */
namespace OnlinePayments.Core.Configuration.EPayCo;

public class EPayCoConfig
{
    public EPayCoCredentials Credentials { get; set; }
    
    public EPayCoUrls Urls { get; set; }
}
