/*
 * Returns the page whose runtime type name equals viewName, otherwise the first page; returns null
 * for a null or empty list.
 */
namespace TalvoDex.Mobile.Services.Strategies
{
    public abstract class MainPageStrategyBase
    {
        protected Page GetInitialPage(string viewName, List<Page> pages)
        {
            if (pages is null || pages.Count == 0)
            {
                return null;
            }
            var page = pages.Where(p => p.GetType().Name.Equals(viewName)).FirstOrDefault();
            return page ?? pages[0];
        }
    }
}
