/*
 * Holds the ePayco public and private API keys, returned as stored without decryption.
 */
namespace OnlinePayments.Core.Configuration.EPayCo;

public class EPayCoCredentials
{
    public string PublicApiKey { get; set; }
    
    public string PrivateApiKey { get; set; }
}
