/*
 * Code-behind for a page whose XAML markup is compiled at build time.
 */
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Shared.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AccountStatusView : global::Evmeria.Mobile.Core.ContentPage
	{
		public AccountStatusView()
		{
			// Loads the compiled markup; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
