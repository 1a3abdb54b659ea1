using Telerik.Maui;
using CommunityToolkit.Maui.Alerts;
using Location = TalvoDex.Core.DTO.KeyValue.Location;

namespace TalvoDex.Mobile.Controls;

public partial class SignUpCompleteBillingInfoControl
{
    private sealed partial class gg
    {
        public gg (){}
    }
}
