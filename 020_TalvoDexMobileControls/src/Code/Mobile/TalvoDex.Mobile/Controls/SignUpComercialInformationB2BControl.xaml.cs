using Microsoft.Maui.Controls.Xaml;
using Mobile.Core.Controls;
using TalvoDex.Core.DTO.Partners;
using TalvoDex.Core.FrontOffice.Interfaces.Partners;
using TalvoDex.Mobile.Interfaces.Services;

namespace TalvoDex.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignUpComercialInformationB2BControl : ContentView
    {
    }
}
