namespace TalvoDex.Mobile.Controls;

/// <summary>
/// Gap (missing from the first commit): the popup in which the store views (SearchResultsView, ProductCatalogView,
/// ProductDetailView: x:Name uxFavoriteListPopupControl) let the customer pick a favorite list. The views give it their
/// page (<see cref="SetParent"/>), over which it opens.
/// </summary>
public partial class FavoriteListPopupControl : ContentView
{
    public FavoriteListPopupControl()
    {
        InitializeComponent();
    }

    public void SetParent(Page parent) => uxFavoriteListPopup.PlacementTarget = parent;

    private void CloseButton_Clicked(object? sender, EventArgs e) => uxFavoriteListPopup.IsOpen = false;
}
