using Microsoft.Maui.Controls;
namespace TalvoDex.Mobile.Controls
{
    public partial class CustomerAddressFormControl : ContentView
    {
        private sealed partial class AddressFormState
        {
        }
    }
}
