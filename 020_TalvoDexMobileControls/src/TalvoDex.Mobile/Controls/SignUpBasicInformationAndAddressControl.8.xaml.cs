using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System.Diagnostics.CodeAnalysis;
using Telerik.Maui;
using Telerik.Maui.Controls.Compatibility;
using Telerik.XamlMarkup;

namespace TalvoDex.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignUpBasicInformationAndAddressControl : ContentView
    {
    }
}
