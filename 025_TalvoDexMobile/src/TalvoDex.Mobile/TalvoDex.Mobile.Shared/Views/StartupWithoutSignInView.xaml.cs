/*
 * Page shown at startup: it fades its main grid in over 1.5 seconds when it appears, fades the
 * background image in once that loads, and tints any RadButton light gray while held.
 */
using TalvoDex.Mobile.Shared.ViewModels;
using TalvoDex.Mobile.Services;
using Telerik.Maui.Controls;

namespace TalvoDex.Mobile.Shared.Views;

public partial class StartupWithoutSignInView : Evmeria.Mobile.Core.ContentPage
{
	public StartupWithoutSignInView()
	{
		InitializeComponent();
	}

    protected override async void OnAppearing()
    {
        base.OnAppearing();

		// FadeTo animates Opacity to 1 over 1500 ms.
		await this.uxMainGrid.FadeTo(1, 1500);
    }


    private void RadButton_Pressed(object sender, EventArgs e)
    {
		if (sender is RadButton radButton) 
		{
			radButton.BackgroundColor = Colors.LightGray;
		}
    }

    private void RadButton_Released(object sender, EventArgs e)
    {
		if (sender is RadButton radButton)
		{
			// Release restores transparency, undoing the Pressed tint.
			radButton.BackgroundColor = Colors.Transparent;
		}
	}

    private async void uxBackgroundImage_Loaded(object sender, EventArgs e)
    {
        await this.uxBackgroundImage.FadeTo(1, 500);
	}
}
