/*
 * Returns a hash key string and starts the SMS retriever receiver.
 */
namespace TalvoDex.Mobile.Services
{
    public interface ISMSServiceRetriever
    {
        string GetHashKey();
        void StartSMSRetrieverReceiver();
    }
}
