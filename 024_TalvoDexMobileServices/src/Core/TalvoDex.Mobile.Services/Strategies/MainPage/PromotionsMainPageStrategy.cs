/*
 * Starts on the page whose type name matches IViewNameService's ProductCatalogView, with the base
 * class falling back to the first page or null.
 */
namespace TalvoDex.Mobile.Services.Strategies
{
    public class PromotionsMainPageStrategy : MainPageStrategyBase, IMainPageStrategy
    {
        private readonly IViewNameService _viewNameService;

        public PromotionsMainPageStrategy(IViewNameService viewNameService)
        {
            _viewNameService = viewNameService;
        }

        public Page GetInitialPage(List<Page> pages)
            => GetInitialPage(_viewNameService.ProductCatalogView, pages);
    }
}
