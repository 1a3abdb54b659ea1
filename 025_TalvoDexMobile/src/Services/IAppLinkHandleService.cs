/*
 * Declares a contract that takes a received URI and returns nothing.
 */
namespace TalvoDex.Mobile.Shared.Services
{
    public interface IAppLinkHandleService
    {
        void Received(Uri uri);
    }
}
