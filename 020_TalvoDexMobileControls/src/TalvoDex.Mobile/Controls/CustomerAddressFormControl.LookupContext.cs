/*
 * Nests an empty private sealed class inside the address form control; it holds no state.
 */
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;

namespace TalvoDex.Mobile.Controls;

public partial class CustomerAddressFormControl : ContentView
{
    private sealed class LookupContext
    {
        public LookupContext(){}
    }
}
