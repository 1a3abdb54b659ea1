/*
 * Declares a MAUI content view holding a nested private, sealed state class whose parameterless
 * constructor does nothing.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Controls
{
    public partial class SignUpCompositeAddressControl : ContentView
    {
        private sealed partial class LookupState
        {
            public LookupState()
            {
            }
        }
    }
}
