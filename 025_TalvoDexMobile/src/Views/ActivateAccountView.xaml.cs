/*
 * Code-behind for a XAML page; the base class is fully qualified because both imported namespaces
 * supply a ContentPage.
 */
using Evmeria.Mobile.Core;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivateAccountView : Evmeria.Mobile.Core.ContentPage
    {
        public ActivateAccountView()
        {
            // Builds the page's controls from the compiled XAML; named elements stay null until
            // this runs.
            InitializeComponent();
        }
    }
}
