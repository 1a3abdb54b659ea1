/*
 * Returns a hash key string and starts SMS retrieval.
 */
namespace TalvoDex.Mobile.Services
{
    public interface ISMSService
    {
        string GetHashKey();
        void StartSMSRetriever();
    }
}
