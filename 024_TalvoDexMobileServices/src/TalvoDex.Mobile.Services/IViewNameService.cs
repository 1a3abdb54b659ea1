/*
 * Exposes read-only string names for seven views, such as search results, categories and
 * manufacturers.
 */
namespace TalvoDex.Mobile.Services
{
    public interface IViewNameService
    {
        string AccountSubOptionsView { get; }
        string AlliancesWebView { get; }
        string SearchResultsView { get; }
        string MyTipsView { get; }
        string CategoriesView { get; }
        string ProductCatalogView { get; }
        string ManufacturersView { get; }
    }
}
