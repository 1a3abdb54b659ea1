using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Enums;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpBasicInformationAndAddressControl : ContentView
{
}
