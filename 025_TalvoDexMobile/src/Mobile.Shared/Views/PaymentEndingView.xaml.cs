/*
 * Code-behind page that loads its XAML-defined layout and blocks hardware back navigation.
 */
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

public partial class PaymentEndingView : Evmeria.Mobile.Core.ContentPage
{
	public PaymentEndingView()
	{
		InitializeComponent();
	}

    protected override bool OnBackButtonPressed()
    {
        // Returning true marks the back press as handled, so the page stays on screen.
        return true;
    }
}
