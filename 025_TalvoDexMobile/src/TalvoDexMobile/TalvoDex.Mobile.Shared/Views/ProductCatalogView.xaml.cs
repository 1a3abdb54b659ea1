/*
 * Code-behind for the product catalog page that connects its child controls to the page and to its
 * view model. The constructor builds the layout, hands the page to two popup controls and
 * subscribes to the news viewer's popup clicks and the view model's numeric-input requests.
 */
using Evmeria.Mobile.Core;
using ContentPage = Evmeria.Mobile.Core.ContentPage;
using CommunityToolkit.Maui.Views;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

public partial class ProductCatalogView : ContentPage
{

    //=== Private Fields ==============================
    private bool _isOnAppearingExecuted = false;
    //=== Private Properties ==========================
    private ProductCatalogViewModel ViewModel => GetViewModel<ProductCatalogViewModel>();
    //=== Constructors ===========================

    public ProductCatalogView()
    {
        this.InitializeComponent();
        this.uxFavoriteListPopupControl.SetParent(this);
        this.uxUpdateCustomerInformationControl.SetParent(this);
        UxNewsViewer.PopupClicked += UxNewsViewer_PopupClickedAsync;
        ViewModel.ProductNumericInputTapped += ViewModel_ProductNumericInputTapped;
    }

    protected async override void OnAppearing()
    {
        base.OnAppearing();
        await this.uxSearchProductsControl.SetParentAsync(this);
        // The flag makes the news viewer attach only on the first appearance, while the search
        // control above is re-attached on every appearance.
        if (_isOnAppearingExecuted.Equals(false))
        {
            await UxNewsViewer.SetParentAsync(this).ConfigureAwait(false);
        }
        _isOnAppearingExecuted = true;
    }

    private async void UxNewsViewer_PopupClickedAsync(object? sender, EventArgs e)
    {
        // Only senders that are a BannerPopUpInformationDTO are forwarded, passed with the fixed
        // source label "PopUp".
        if (sender is BannerPopUpInformationDTO banner)
        {
            await ViewModel.BannerTappedAsync("PopUp", banner);
        }
    }

    private async void ViewModel_ProductNumericInputTapped(object? sender, EventArgs e)
    {
        object? result = await this.ShowPopupAsync(new TalvoDex.Mobile.Controls.ProductNumericInputPopupControl());
        // A null or non-bool popup result runs neither the accept nor the cancel path.
        if (result is bool isOkButtonPressed)
        {
            if (isOkButtonPressed)
            {
                await ViewModel.QuantityEntryAcceptButtonAsync();
            }
            else
            {
                ViewModel.QuantityEntryCancelButton();
            }
        }
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        // Closing here pairs with re-attaching the search control in OnAppearing on each return.
        this.uxSearchProductsControl.CloseControl();
    }
}
