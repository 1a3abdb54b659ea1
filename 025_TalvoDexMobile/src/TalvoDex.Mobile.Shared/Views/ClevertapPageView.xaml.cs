/*
 * Code-behind for a page derived from Evmeria.Mobile.Core.ContentPage; its constructor only builds
 * the compiled XAML layout.
 */
using Evmeria.Mobile.Core;
using Element = Microsoft.Maui.Controls.Element;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Shared.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ClevertapPageView : Evmeria.Mobile.Core.ContentPage
{
	public ClevertapPageView()
	{
		InitializeComponent();
	}
}
