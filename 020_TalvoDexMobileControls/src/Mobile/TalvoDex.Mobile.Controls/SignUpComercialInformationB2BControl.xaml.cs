using FFImageLoading.Maui;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using TalvoDex.Mobile.Services;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpComercialInformationB2BControl : ContentView
{
}
