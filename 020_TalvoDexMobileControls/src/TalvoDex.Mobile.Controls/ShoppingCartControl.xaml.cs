/*
 * A MAUI content view whose XAML layout is compiled at build time.
 */
using Microsoft.Maui.Controls.Xaml;
using Image = Microsoft.Maui.Controls.Image;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ShoppingCartControl : ContentView
{
    public ShoppingCartControl()
    {
        // Builds the view's XAML-defined content.
        InitializeComponent();
    }
}
