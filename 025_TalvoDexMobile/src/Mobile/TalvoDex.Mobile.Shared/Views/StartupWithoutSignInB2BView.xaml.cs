/*
 * Fades in the page's main grid over 1.5 seconds each time the page appears and its background
 * image over 0.5 seconds once loaded, and tints pressed RadButtons light gray until release.
 */
using Evmeria.Mobile.Core;
using TalvoDex.Mobile.Services;
using Telerik.Maui.Controls;

namespace TalvoDex.Mobile.Shared.Views;

public partial class StartupWithoutSignInB2BView : Evmeria.Mobile.Core.ContentPage
{
    public StartupWithoutSignInB2BView() { InitializeComponent(); }
    
    protected override async void OnAppearing()
    {
        base.OnAppearing();
        
        _ = await uxMainGrid.FadeTo(1, 1500);
    }

    private void RadButton_Pressed(object sender, EventArgs e)
    {
        // The pattern check ignores senders that are not a RadButton.
        if (sender is RadButton button)
            button.BackgroundColor = Colors.LightGray;
    }

    private void RadButton_Released(object sender, EventArgs e)
    {
        // Release always sets transparent, not whatever color the button had before it was
        // pressed.
        if (sender is RadButton button)
            button.BackgroundColor = Colors.Transparent;
    }

    private async void uxBackgroundImage_Loaded(object sender, EventArgs e)
    {
        _ = await uxBackgroundImage.FadeTo(1, 500);
    }
}
