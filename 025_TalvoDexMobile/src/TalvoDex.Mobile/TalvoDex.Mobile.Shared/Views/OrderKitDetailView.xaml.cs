/*
 * Code-behind for a compiled XAML page, whose constructor builds the page's declared layout.
 */
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Shared.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class OrderKitDetailView : Evmeria.Mobile.Core.ContentPage
{
    public OrderKitDetailView()
    {
        // Without this call, the controls declared in the XAML are never created.
        InitializeComponent();
    }
}
