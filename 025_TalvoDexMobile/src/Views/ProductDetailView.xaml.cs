/*
 * Code-behind for a product detail page whose constructor builds the XAML layout, then turns on an
 * iOS-only shadow for one named element.
 */
using Evmeria.Mobile.Core;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ProductDetailView : Evmeria.Mobile.Core.ContentPage
{
    public ProductDetailView()
    {
        InitializeComponent();

        // This must follow InitializeComponent, which assigns the named FreeSilverBackground
        // field; the setting has no effect on other platforms.
        FreeSilverBackground.On<iOS>().SetIsShadowEnabled(true);
    }
}
