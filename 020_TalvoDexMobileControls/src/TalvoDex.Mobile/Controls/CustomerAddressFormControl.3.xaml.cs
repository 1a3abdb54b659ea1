using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Mobile.Services;
using TalvoDex.Core.DTO.FrontOffice.Request.HouseHolds;
using TalvoDex.Core.FrontOffice.Interfaces.HouseHolds;
using TalvoDex.Core.DTO;
using Evmeria.Core.IoC;
using Telerik.Maui.Controls;

namespace TalvoDex.Mobile.Controls
{
    public partial class CustomerAddressFormControl : ContentView
    {
    }
}
