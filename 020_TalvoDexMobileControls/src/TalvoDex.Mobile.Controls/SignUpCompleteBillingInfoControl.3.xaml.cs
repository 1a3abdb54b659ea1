using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO.Area;
using TalvoDex.Mobile.Resources;
using Telerik.Maui.Controls.Compatibility;

namespace TalvoDex.Mobile.Controls
{
    public partial class SignUpCompleteBillingInfoControl : ContentView
    {
    }
}
