using CommunityToolkit.Maui.Views;
using TalvoDex.Mobile.Controls;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Shared.ViewModels;
using ProductImage = TalvoDex.Mobile.Entity.ProductImage;

namespace TalvoDex.Mobile.Shared.Views;

/// <summary>
/// Display the product information from the product code or from scanner 
/// </summary>
public partial class ProductDetailView : Evmeria.Mobile.Core.ContentPage
{
    #region Private Properties

    /// <summary>
    /// ViewModel
    /// </summary>
    private ProductDetailViewModel ViewModel => GetViewModel<ProductDetailViewModel>();
    #endregion

    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    public ProductDetailView()
    {
        InitializeComponent();
        this.uxFavoriteListPopupControl.SetParent(this);
        this.uxProductQuantityNumericInput.Value = 1;
        this.ViewModel.ProductNumericInputTapped += ViewModel_ProductNumericInputTapped;
        this.ViewModel.RelatedProductNumericInputTapped += ViewModel_RelatedProductNumericInputTapped;
    }

    /// <summary>
    /// Handle the ProductNumericInputTapped event
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event Args</param>
    private async void ViewModel_ProductNumericInputTapped(object? sender, EventArgs e)
    {
        object? result = await this.ShowPopupAsync<ProductNumericInputPopupControl>(new ProductNumericInputPopupControl());
        if (result != null && result is bool)
        {
            bool operation = (bool)result;
            if (operation)
                await ViewModel.QuantityEntryAcceptButtonAsync();
        }
    }

    /// <summary>
    /// Handle the RelatedProductNumericInputTapped event
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event Args</param>
    private async void ViewModel_RelatedProductNumericInputTapped(object? sender, EventArgs e)
    {
        object? result = await this.ShowPopupAsync<ProductNumericInputPopupControl>(new ProductNumericInputPopupControl());
        if (result != null && result is bool)
        {
            bool operation = (bool)result;
            if (operation)
                await ViewModel.RelatedQuantityEntryAcceptButtonAsync();
            else
                ViewModel.QuantityEntryCancelButton();
        }
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Handle the PositionChanged event of the Carousel View
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Events Args</param>
    private void CarouselView_PositionChanged(object? sender, PositionChangedEventArgs e)
    {
        ViewModel.TrackSlidedImage(e.CurrentPosition);
    }

    /// <summary>
    /// Handle the Scrolled event of the Scroll View
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Events Args</param>
    private void ScrollView_Scrolled(object? sender, ScrolledEventArgs e)
    {
        ViewModel.TrackScroll(0, 0);
    }

    private void TapGestureRecognizer_Tapped(object? sender, TappedEventArgs e)
    {
        var image = this.uxProductCardDetailImages.CurrentItem;
        if (image != null && image is ProductImage)
            ViewModel.ShowProductImageViewer((ProductImage)image);
    }
    #endregion
}
