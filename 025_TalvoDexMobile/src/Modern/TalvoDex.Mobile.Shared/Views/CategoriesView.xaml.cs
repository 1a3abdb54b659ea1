/*
 * Builds the page's content in code as a vertical stack of five controls, each bound by property
 * name to CategoriesViewModel. The bindings resolve against the BindingContext the controls
 * inherit from the page, so they show data only once a view model is set there.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

public partial class CategoriesView : Evmeria.Mobile.Core.ContentPage
{
    /// <summary>
    /// Assigning Content replaces whatever the page held, so calling this again discards earlier
    /// controls and their bindings.
    /// </summary>
    private void BuildLayout()
    {
        var bannerIndicator = new ActivityIndicator();
        bannerIndicator.SetBinding(ActivityIndicator.ColorProperty, nameof(CategoriesViewModel.PrimaryColor));
        // One flag drives both spinning and visibility, so the indicator is hidden while idle.
        bannerIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(CategoriesViewModel.IsProcessingBanners));
        bannerIndicator.SetBinding(VisualElement.IsVisibleProperty, nameof(CategoriesViewModel.IsProcessingBanners));

        var bannerContainer = new ContentView();
        // BannerVisible is bound separately from IsProcessingBanners, so the banner and the
        // indicator can both be visible at once.
        bannerContainer.SetBinding(VisualElement.IsVisibleProperty, nameof(CategoriesViewModel.BannerVisible));

        var categoriesList = new CollectionView();
        categoriesList.SetBinding(ItemsView.ItemsSourceProperty, nameof(CategoriesViewModel.Categories));

        var categoryNameLabel = new Label();
        categoryNameLabel.SetBinding(Label.TextProperty, nameof(CategoriesViewModel.CategoryName));

        var itemsList = new CollectionView();
        itemsList.SetBinding(ItemsView.ItemsSourceProperty, nameof(CategoriesViewModel.Items));

        // The order of Children sets the top-to-bottom order on screen.
        Content = new VerticalStackLayout
        {
            Children =
            {
                bannerIndicator,
                bannerContainer,
                categoriesList,
                categoryNameLabel,
                itemsList
            }
        };
    }
}
