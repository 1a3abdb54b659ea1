namespace TalvoDex.Mobile.Controls;

/// <summary>
/// Gap (missing from the first commit): the store views' product search bar (x:Name uxSearchProductsControl in
/// ManufacturersView, SearchResultsView, ProductCatalogView and FavoriteListView; CategoriesView builds it in code).
/// The views give it their page when they appear (<see cref="SetParentAsync"/>) and close it when they disappear
/// (<see cref="CloseControl"/>). Only those members; the bar searches through the view model's SearchProduct and
/// SearchProductCommand, the bag through its MyProductsCommand, the cart through its NavigateToShoppingCartViewCommand and TotalCount.
/// </summary>
public class SearchProductsControl : ContentView
{
    private readonly SearchBar _searchBar = new() { StyleId = "uxSearchBar" };

    public SearchProductsControl()
    {
        // The bag of "my products" beside the bar; SearchResultsViewModel hides it while it shows them.
        var myProducts = new MyProductsControl { StyleId = "uxMyProductsControl" };
        myProducts.SetBinding(IsVisibleProperty, new Binding("HideMyProductsControl", converter: new Evmeria.Mobile.Core.Converters.InverseBooleanConverter()));
        // The cart, with its badge, opens the shopping cart.
        var cart = new ShoppingCartControl { StyleId = "uxShoppingCartControl" };
        Content = new Grid { ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Auto) }, Children = { _searchBar, myProducts, cart } };
        Grid.SetColumn(myProducts, 1);
        Grid.SetColumn(cart, 2);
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
