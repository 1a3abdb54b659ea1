/*
 * Account status download choices; DownloadLatest aliases Latest, and both have value 0.
 */
namespace TalvoDex.Mobile.Entity.Enums
{
    public enum AccountStatusDownloadType
    {
        Latest,
        Generate,
        DownloadLatest = Latest
    }
}
