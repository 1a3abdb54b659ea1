/*
 * Nests a private sealed partial class, with a parameterless constructor, in the control.
 */
using Telerik.Maui;
using CommunityToolkit.Maui.Alerts;

namespace TalvoDex.Mobile.Controls;

public partial class SignUpCompleteBillingInfoControl
{
    private sealed partial class gg
    {
        public gg (){}
    }
}
