/*
 * Defines a XAML-compiled ContentView that nests two scope classes, neither of which holds any
 * state.
 */
namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpCompositeAddressControl : ContentView
{
    private sealed class AddressScope
    {
        /// <summary>
        /// Although marked internal, it is reachable only inside this control, because AddressScope
        /// is private.
        /// </summary>
        internal sealed class AddressFieldScope
        {
            public AddressFieldScope()
            {
            }
        }
    }
}
