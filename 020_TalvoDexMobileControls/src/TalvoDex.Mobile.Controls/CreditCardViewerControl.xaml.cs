/*
 * Code-behind for a MAUI ContentView whose content is declared in XAML compiled at build time.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Controls
{
	[global::Microsoft.Maui.Controls.Xaml.XamlCompilation(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
	public partial class CreditCardViewerControl : ContentView
    {
        public CreditCardViewerControl()
        {
            // Builds the children declared in XAML; without it the view stays empty.
            InitializeComponent();
        }
    }
}
