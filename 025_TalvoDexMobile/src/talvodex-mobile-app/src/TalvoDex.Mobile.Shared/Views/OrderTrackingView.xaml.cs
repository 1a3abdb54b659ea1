/*
 * Code-behind for a page whose layout comes from XAML compiled at build time.
 */
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderTrackingView : Evmeria.Mobile.Core.ContentPage
    {
        public OrderTrackingView()
        {
            // Builds the XAML-declared controls, so it must run before any are used.
            InitializeComponent();
        }
    }
}
