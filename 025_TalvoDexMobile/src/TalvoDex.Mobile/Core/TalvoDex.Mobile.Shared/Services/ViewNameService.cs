/*
 * Exposes seven ViewNames route names through IViewNameService, each property returning the
 * matching static ViewNames value, so callers can obtain these names from an injected instance.
 */
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Shared.Resources;

namespace TalvoDex.Mobile.Shared.Services;

[Evmeria.Core.Shared.Attributes.RegisterDependency]
public class ViewNameService : IViewNameService
{
    public string AccountSubOptionsView => ViewNames.AccountSubOptionsView;

    public string AlliancesWebView => ViewNames.AlliancesWebView;

    public string SearchResultsView => ViewNames.SearchResultsView;

    public string MyTipsView => ViewNames.MyTipsView;

    public string CategoriesView => ViewNames.CategoriesView;

    public string ProductCatalogView => ViewNames.ProductCatalogView;

    public string ManufacturersView => ViewNames.ManufacturersView;
}
