/*
 * Code-behind for a page that attaches child controls to itself and forwards news-popup taps to
 * its view model. The search control is attached on every appearance and closed on every
 * disappearance. The news viewer is attached only on the first appearance, and only when the view
 * model reports no navigation bar.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.Shared.Enums;
using Evmeria.Mobile.Core;
using Evmeria.Mobile.Core.Helpers;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Shared.ViewModels;
using System;

namespace TalvoDex.Mobile.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManufacturersView : Evmeria.Mobile.Core.ContentPage
    {
        #region Properties

        /// <summary>
        /// Set after the first OnAppearing so the news-viewer setup runs at most once per page
        /// instance.
        /// </summary>
        private bool _isOnAppearingExecuted;

        private ManufacturersViewModel ViewModel => GetViewModel<ManufacturersViewModel>();
        #endregion

        public ManufacturersView()
        {
            InitializeComponent();
            uxUpdateCustomerInformationControl.SetParent(this);
            UxNewsViewer.PopupClicked += UxNewsViewer_PopupClickedAsync;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await uxSearchProductsControl.SetParentAsync(this);

            if (_isOnAppearingExecuted.Equals(false))
            {
                if (ViewModel.HasNavigationBar.Equals(false))
                {
                    await UxNewsViewer.SetParentAsync(this).ConfigureAwait(false);
                }
            }

            // This is set even when a navigation bar exists, so a later appearance never attaches
            // the news viewer.
            _isOnAppearingExecuted = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            uxSearchProductsControl.CloseControl();
        }

        private async void UxNewsViewer_PopupClickedAsync(object sender, EventArgs e)
        {
            // Senders that are not BannerPopUpInformationDTO are ignored, so the view model only
            // receives banner popups.
            if (sender is BannerPopUpInformationDTO BannerPopUp)
            {
                await ViewModel.BannerTappedAsync("PopUp", BannerPopUp);
            }
        }
    }
}
