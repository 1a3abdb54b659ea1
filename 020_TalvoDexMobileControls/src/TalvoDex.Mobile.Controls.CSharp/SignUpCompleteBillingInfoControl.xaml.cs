/*
 * A MAUI content view whose layout is compiled from XAML; the code-behind only builds that layout
 * when constructed.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Hosting;
using Microsoft.Maui.Controls.Xaml;
using Evmeria.Mobile.Core.Controls;
using System.Linq.Expressions;
using Telerik.Maui.Controls.Input;
using TalvoDex.Core.Shared;
using Evmeria.Core.IoC;
using TalvoDex.Core.FrontOffice.Interfaces;
using Evmeria.Core.Api;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SignUpCompleteBillingInfoControl : ContentView
	{
		public SignUpCompleteBillingInfoControl()
		{
			// Builds the XAML-declared content; without this call the view stays empty.
			InitializeComponent();
		}
	}
}
