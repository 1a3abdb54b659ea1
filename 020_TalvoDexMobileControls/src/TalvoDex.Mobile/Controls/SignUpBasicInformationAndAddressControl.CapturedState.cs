using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Controls
{
    public partial class SignUpBasicInformationAndAddressControl : ContentView
    {
        private sealed partial class CapturedState
        {
            /// <summary>Initializes a new instance of the <see cref="T:TalvoDex.Mobile.Controls.SignUpBasicInformationAndAddressControl.CapturedState" />
            /// class.</summary>
            public CapturedState()
            {
            }
        }
    }
}
