/*
 * Builds a rating popup with a translucent grey backdrop and lets a host page become the popup's
 * placement target.
 */
using Microsoft.Maui.Controls;

namespace TalvoDex.Mobile.Controls;

public partial class RatingControl : ContentView
{
    public RatingControl()
	{
		InitializeComponent();

        // Alpha 64 of 255 leaves the grey backdrop about 25% opaque.
        RatingPopup.OutsideBackgroundColor = Microsoft.Maui.Graphics.Color.FromRgba(128, 128, 128, 64);
    }

    public void SetParent(ContentPage parentPage)
    { 
        RatingPopup.PlacementTarget = parentPage;
    }
}
