using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Resources;
using System.Xml.Serialization;

namespace TalvoDex.Mobile.Controls
{
    [XamlCompilationAttribute(Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
    [XamlFilePathAttribute("SignUpBasicInformationAndAddressControl.xaml")]
    public partial class SignUpBasicInformationAndAddressControl : ContentView
    {
    }
}
