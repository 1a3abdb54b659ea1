/*
 * Declares a single ShowInbox operation with no arguments and no result.
 */
namespace TalvoDex.Mobile.Services.Clevertap
{
    public interface IClevertapService
    {
        void ShowInbox();
    }
}
