/*
 * Starts on the page whose type name matches IViewNameService's ManufacturersView, with the base
 * class falling back to the first page or null.
 */
namespace TalvoDex.Mobile.Services.Strategies
{
    public class ManufacturerMainPageStrategy : MainPageStrategyBase, IMainPageStrategy
    {
        private readonly IViewNameService _viewNameService;

        public ManufacturerMainPageStrategy(IViewNameService viewNameService)
        {
            _viewNameService = viewNameService;
        }

        public Page GetInitialPage(List<Page> pages)
            => GetInitialPage(_viewNameService.ManufacturersView, pages);
    }
}
