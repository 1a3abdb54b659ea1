/*
 * Picks the first page of the list, or null when the list is null or empty.
 */
namespace TalvoDex.Mobile.Services.Strategies
{
    public class DefaultMainPageStrategy : IMainPageStrategy
    {
        public Page GetInitialPage(List<Page> pages)
        {
            if (pages is null || pages.Count == 0)
            {
                return null;
            }
            return pages[0];
        }
    }
}
