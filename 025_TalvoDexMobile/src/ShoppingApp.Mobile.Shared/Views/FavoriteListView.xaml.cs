/*
 * Shows the user's favorite lists, keeps a list selected, and passes popup banner taps to the view
 * model. Messages named "AddedList" and "SelectedList" scroll to or select the list they carry.
 * Each time the page appears, the search control is attached to it, but the news viewer is
 * attached only the first time.
 */
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Shared.ViewModels;
using System.Collections.Specialized;

namespace TalvoDex.Mobile.Shared.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FavoriteListView : Evmeria.Mobile.Core.ContentPage
{
    /// <summary>
    /// Holds the last non-null selection so it can be put back if the selection is emptied.
    /// </summary>
    object lastSelected;

    /// <summary>
    /// Becomes true after the first OnAppearing, which is how the news viewer avoids being attached
    /// again.
    /// </summary>
    bool _isOnAppearingExecuted;

    FavoriteListViewModel ViewModel => GetViewModel<FavoriteListViewModel>();

    public FavoriteListView()
    {
        InitializeComponent();

        Popup.OutsideBackgroundColor = Color.FromRgba(128, 128, 128, 64);

        UxNewsViewer.PopupClicked += UxNewsViewer_PopupClickedAsync;
        Microsoft.Maui.Controls.MessagingCenter.Subscribe<string, Entity.FavoriteListUI>(this, "AddedList", (sender, list) =>
        {
            uxFavoriteRadListView.ScrollTo(list);
        });

        Microsoft.Maui.Controls.MessagingCenter.Subscribe<string, Entity.FavoriteListUI>(this, "SelectedList", (sender, list) =>
        {
            uxFavoriteRadListView.SelectedItem = list;
        });
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();

        await uxSearchProductsControl.SetParentAsync(this);

        if (_isOnAppearingExecuted.Equals(false))
        {
            await UxNewsViewer.SetParentAsync(this).ConfigureAwait(false);
        }

        _isOnAppearingExecuted = true;
    }

    private void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (uxFavoriteRadListView.SelectedItem != null)
        {
            lastSelected = uxFavoriteRadListView.SelectedItem;
        }

        // On the main thread, if nothing is left selected, the remembered item is added back, so a
        // tap cannot clear the selection.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            if (uxFavoriteRadListView.SelectedItems.Count() == 0)
            {
                uxFavoriteRadListView.SelectedItems.Add(lastSelected);
            }
        });
    }

    private async void UxNewsViewer_PopupClickedAsync(object sender, EventArgs e)
    {
        // The sender here is the banner's data object, not the control; a sender of any other type
        // is ignored.
        if (sender is BannerPopUpInformationDTO popUpBannerDTO)
        {
            await ViewModel.BannerTappedAsync("PopUp", popUpBannerDTO);
        }
    }
}
