/*
 * Nests a sealed partial class dt, whose parameterless constructor does nothing, inside this
 * ContentView.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Controls;

public partial class SignUpBasicInformationAndAddressControl : ContentView
{
    private sealed partial class dt
    {
        public dt()
        {
        }
    }
}
