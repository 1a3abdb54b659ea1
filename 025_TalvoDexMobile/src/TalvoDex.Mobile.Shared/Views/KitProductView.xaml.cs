/*
 * Code-behind for the kit product page: it shows a numeric-input popup when the view model raises
 * its event, then passes a boolean result to the view model's accept or cancel handler; on each
 * appearance it loads view data before resizing the catalog grid.
 */
using Evmeria.Mobile.Core;
using ContentPage = Evmeria.Mobile.Core.ContentPage;
using CommunityToolkit.Maui.Views;
using TalvoDex.Mobile.Controls;
using TalvoDex.Mobile.Shared.ViewModels;
using System;

namespace TalvoDex.Mobile.Shared.Views;

public partial class KitProductView : ContentPage
{
    #region Attributes

    private KitProductViewModel ViewModel => GetViewModel<KitProductViewModel>();

    #endregion

    #region Builders

    public KitProductView()
	{
        InitializeComponent();
        // Alpha 64 of 255 gives a mostly transparent gray backdrop.
        uxPopupKitProduct.OutsideBackgroundColor = Microsoft.Maui.Graphics.Color.FromRgba(128, 128, 128, 64);
        ViewModel.ProductNumericInputTapped += ViewModel_ProductNumericInputTapped;
    }

    private async void ViewModel_ProductNumericInputTapped(object sender, EventArgs e)
    {
        var result = await this.ShowPopupAsync(new ProductNumericInputPopupControl());
        // A non-bool result, such as null, calls neither handler.
        if(result is bool && (bool)result)
            await ViewModel.QuantityEntryAcceptButtonAsync();
        else if(result is bool)
            ViewModel.QuantityEntryCancelButton();
    }
    #endregion

    #region Events Handlers

    protected async override void OnAppearing()
    {
        base.OnAppearing();
        await ViewModel.LoadViewInformationAsync();
        // Runs only after the awaited load completes.
        uxKitProductCatalogControl.SetGridRowDefinition();
    }

    #endregion
}
