/*
 * Starts on the page whose type name matches IViewNameService's CategoriesView, with the base
 * class falling back to the first page or null.
 */
namespace TalvoDex.Mobile.Services.Strategies
{
    public class StoreMainPageStrategy : MainPageStrategyBase, IMainPageStrategy
    {
        private readonly IViewNameService _viewNameService;

        public StoreMainPageStrategy(IViewNameService viewNameService)
        {
            _viewNameService = viewNameService;
        }

        public Page GetInitialPage(List<Page> pages)
            => GetInitialPage(_viewNameService.CategoriesView, pages);
    }
}
