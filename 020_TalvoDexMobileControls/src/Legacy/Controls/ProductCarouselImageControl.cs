/*
 * A MAUI content view whose visual tree comes from XAML compiled at build time.
 */
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ProductCarouselImageControl : ContentView
{
    public ProductCarouselImageControl()
    {
        // Builds the XAML-declared content, so it runs before anything else uses the view.
        InitializeComponent();
    }
}
