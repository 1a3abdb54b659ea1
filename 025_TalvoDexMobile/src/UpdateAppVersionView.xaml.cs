/*
 * Page code-behind that loads its XAML layout and keeps the system back button from leaving it.
 */
using TalvoDex.Mobile.Shared.ViewModels;
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Shared.Views;

public partial class UpdateAppVersionView : Evmeria.Mobile.Core.ContentPage
{
	public UpdateAppVersionView()
	{
		InitializeComponent();
	}
	protected override bool OnBackButtonPressed()
	{
		// Returning true marks the back press as handled, so no navigation back occurs.
		return true;
	}
}
