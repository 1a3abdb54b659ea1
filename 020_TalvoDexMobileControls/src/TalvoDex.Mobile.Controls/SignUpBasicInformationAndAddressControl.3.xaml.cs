using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;

namespace TalvoDex.Mobile.Controls
{
public partial class SignUpBasicInformationAndAddressControl : ContentView
{
}
}
