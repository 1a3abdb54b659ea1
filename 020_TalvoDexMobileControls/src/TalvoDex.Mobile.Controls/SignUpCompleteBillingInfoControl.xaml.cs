/*
 * Declares a ContentView-based control that nests a private sealed helper class, whose
 * parameterless constructor has an empty body.
 */
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using Telerik.Maui.Controls.Compatibility;

namespace TalvoDex.Mobile.Controls
{
    public partial class SignUpCompleteBillingInfoControl : ContentView
    {
        private sealed partial class BillingInfoHelper
        {
            public BillingInfoHelper()
            {
            }
        }
    }
}
