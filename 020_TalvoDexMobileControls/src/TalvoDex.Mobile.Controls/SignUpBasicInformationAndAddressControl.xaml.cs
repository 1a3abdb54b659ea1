using Microsoft.Maui.Controls;

namespace TalvoDex.Mobile.Controls
{
    public partial class SignUpBasicInformationAndAddressControl : ContentView
    {
        private sealed partial class dn
        {
        }
    }
}
