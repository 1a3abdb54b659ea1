namespace TalvoDex.Mobile.Controls;

/// <summary>
/// Gap (missing from the first commit): the popup in which the store views (SearchResultsView, ProductCatalogView,
/// ProductDetailView: x:Name uxFavoriteListPopupControl) let the customer pick a favorite list. The views give it their
/// page (<see cref="SetParent"/>). Only that member; hidden until a view model opens it.
/// </summary>
public class FavoriteListPopupControl : ContentView
{
    public FavoriteListPopupControl()
    {
        IsVisible = false;
    }

    /// <summary>The page that shows the popup.</summary>
    public Page? ParentPage { get; private set; }

    public void SetParent(Page parent) => ParentPage = parent;
}
