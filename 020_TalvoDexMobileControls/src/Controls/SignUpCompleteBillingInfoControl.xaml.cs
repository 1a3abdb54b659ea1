using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using Microsoft.Maui.Controls;
using Telerik.Maui.Controls.Compatibility;
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignUpCompleteBillingInfoControl : ContentView
    {
    }
}
