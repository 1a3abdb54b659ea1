/*
 * Builds a sign-up address view from its compiled XAML and subscribes a handler to the view's
 * Unloaded event.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Services;

namespace TalvoDex.Mobile.Controls;
[XamlCompilation(XamlCompilationOptions.Compile)]
[XamlFilePath("SignUpCompositeAddressControl.xaml")]
public partial class SignUpCompositeAddressControl : ContentView
{
    public SignUpCompositeAddressControl()
    {
        // Creates the elements declared in the XAML; this must run before any code touches them.
        InitializeComponent();
        // Subscribed once per instance, so the handler fires each time the view is unloaded.
        Unloaded += SignUpCompositeAddressControl_Unloaded;
    }
}
