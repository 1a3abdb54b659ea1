/*
 * Code-behind for an account page: two image buttons play a short press animation, tapping a site
 * image puts focus on the branch office picker, and a chosen branch name is passed to the page's
 * AccountViewModel.
 */
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Mobile.Controls;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Shared.ViewModels;
using Telerik.Maui.Controls;

namespace TalvoDex.Mobile.Shared.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AccountView : Evmeria.Mobile.Core.ContentPage
{
    public AccountView()
    {
        InitializeComponent();
    }

    private async void uxChatImage_Clicked(object? sender, EventArgs e)
    {
        // The awaits run in sequence, so the button shrinks to 75% over 100 ms and then returns to
        // full size over 100 ms.
        await uxAccountChatImageButton.ScaleTo(0.75, 100);
        await uxAccountChatImageButton.ScaleTo(1, 100);
    }

    private void SitePickerImageTapGestureRecognizer_Tapped(object? sender, TappedEventArgs e)
    {
        // Unfocusing first means Focus is always called on an unfocused picker.
        if (UxAccountBranchOfficePicker.IsFocused)
        {
            UxAccountBranchOfficePicker.Unfocus();
        }

        UxAccountBranchOfficePicker.Focus();
    }

    private async void uxCellphoneImage_Clicked(object? sender, EventArgs e)
    {
        await uxAccountCellphoneImageButton.ScaleTo(0.75, 100);
        await uxAccountCellphoneImageButton.ScaleTo(1, 100);
    }

    private async void UxAccountBranchOfficePicker_SelectedIndexChanged(object? sender, EventArgs e)
    {
        // Only a string selection is forwarded; a null or non-string SelectedItem is ignored.
        if (sender is Picker { SelectedItem: string BranchOfficeSelected }) 
        {
            await GetViewModel<AccountViewModel>().SetSelectedBranchOfficeAsync(BranchOfficeSelected);
        }
    }
}
