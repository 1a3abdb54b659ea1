/*
 * Declares a content view marked for build-time XAML compilation, with an empty constructor.
 */
using Telerik.Maui.Controls.Compatibility;

namespace TalvoDex.Mobile.Controls;


[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpCompositeAddressControl : ContentView
{
    public SignUpCompositeAddressControl()
    {
        
    }
}
