/*
 * Popup for entering a quantity: the accept button closes it with true and the cancel button with
 * false, handing that result to whatever awaits the popup.
 */
using CommunityToolkit.Maui.Views;
using System;

namespace TalvoDex.Mobile.Controls;

public partial class ProductNumericInputPopupControl : Popup
{
	public ProductNumericInputPopupControl()
	{
		InitializeComponent();
	}
    async void uxQuantityEntryAcceptButton_Clicked(System.Object sender, System.EventArgs e)
    {
        await CloseAsync(true);
    }

    async void uxQuantityEntryCancelButton_Clicked(System.Object sender, System.EventArgs e)
    {
        await CloseAsync(false);
    }
}
