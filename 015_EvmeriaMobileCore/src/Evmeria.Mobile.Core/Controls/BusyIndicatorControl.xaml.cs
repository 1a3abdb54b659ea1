/*
 * Code-behind for a reusable busy indicator view; its constructor only loads the compiled XAML
 * layout.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Evmeria.Mobile.Core.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class BusyIndicatorControl : ContentView
{
    public BusyIndicatorControl()
    {
        InitializeComponent();
    }
}
