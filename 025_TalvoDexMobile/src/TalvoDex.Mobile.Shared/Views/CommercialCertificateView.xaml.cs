/*
 * Code-behind for a compiled XAML page whose constructor only builds the content declared in its
 * markup.
 */
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CommercialCertificateView : Evmeria.Mobile.Core.ContentPage
{
    public CommercialCertificateView()
    {
        // Must run before any named XAML element is used, since it creates them.
        InitializeComponent();
    }
}
