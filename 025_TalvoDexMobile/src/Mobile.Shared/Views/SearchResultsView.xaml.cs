/*
 * Code-behind for a search results page that connects popup controls and view-model events to UI
 * actions. The constructor attaches the favorites popup and the news viewer to this page, then
 * subscribes to banner popup clicks and to the view model's request for a quantity input. The
 * search products control is attached each time the page appears. Banner clicks and the numeric
 * popup's result are forwarded to view-model methods.
 */
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Controls;
using TalvoDex.Mobile.Shared.ViewModels;
using System;
using System.Diagnostics.CodeAnalysis;

namespace TalvoDex.Mobile.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchResultsView : Evmeria.Mobile.Core.ContentPage
    {
        public SearchResultsView()
        {
            this.InitializeComponent();
            this.uxFavoriteListPopupControl.SetParent(this);

            // Dispara e esquece — não aguarda e não trava a inicialização da view
            _ = this.UxNewsViewer.SetParentAsync(this)
                .ConfigureAwait(false);

            this.UxNewsViewer.PopupClicked += UxNewsViewer_PopupClickedAsync;
            this.ViewModel.ProductNumericInputTapped += ViewModel_ProductNumericInputTapped;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // This runs on every appearance, so the control is attached again each time the page
            // is shown.
            await this.uxSearchProductsControl.SetParentAsync(this);
        }

        private SearchResultsViewModel ViewModel => this.GetViewModel<SearchResultsViewModel>();

        private async void UxNewsViewer_PopupClickedAsync(object? sender, EventArgs e)
        {
            // The banner data arrives as the event sender, not in the EventArgs, so any other
            // sender type is ignored.
            var bannerInformation = sender as BannerPopUpInformationDTO;

            if (bannerInformation is not null)
                await this.ViewModel.BannerTappedAsync("PopUp", bannerInformation);
        }

        private async void ViewModel_ProductNumericInputTapped(object? sender, EventArgs e)
        {
            var value = await this.ShowPopupAsync(new ProductNumericInputPopupControl());

            // Only a bool result leads to an action: true accepts the quantity and false cancels
            // it. Any other result, including null, leaves the view model untouched.
            if (value is bool result)
            {
                if (result)
                    await this.ViewModel.QuantityEntryAcceptButtonAsync();
                else
                    this.ViewModel.QuantityEntryCancelButton();
            }
        }
    }
}
