using TalvoDex.Core.DTO.FrontOffice.Location;
using TalvoDex.Mobile.Services;
using Microsoft.Maui.Controls;

namespace TalvoDex.Mobile.Controls;

public partial class SignUpCompositeAddressControl : ContentView
{
}
