namespace TalvoDex.Mobile.Controls;

/// <summary>
/// Gap (missing from the first commit): the store views' product search bar (x:Name uxSearchProductsControl in
/// ManufacturersView, SearchResultsView, ProductCatalogView and FavoriteListView; CategoriesView builds it in code).
/// The views give it their page when they appear (<see cref="SetParentAsync"/>) and close it when they disappear
/// (<see cref="CloseControl"/>). Only those members.
/// </summary>
public class SearchProductsControl : ContentView
{
    private readonly SearchBar _searchBar = new() { StyleId = "uxSearchBar" };

    public SearchProductsControl()
    {
        Content = _searchBar;
        _searchBar.SetBinding(SearchBar.TextProperty, new Binding("SearchProduct", BindingMode.TwoWay));
        _searchBar.SetBinding(SearchBar.SearchCommandProperty, new Binding("SearchProductCommand"));
    }

    /// <summary>The page that shows the control.</summary>
    public Page? ParentPage { get; private set; }

    public Task SetParentAsync(Page parent)
    {
        ParentPage = parent;
        return Task.CompletedTask;
    }

    /// <summary>Leaves the search bar: drops the focus and the typed text.</summary>
    public void CloseControl()
    {
        _searchBar.Unfocus();
        _searchBar.Text = string.Empty;
    }
}
