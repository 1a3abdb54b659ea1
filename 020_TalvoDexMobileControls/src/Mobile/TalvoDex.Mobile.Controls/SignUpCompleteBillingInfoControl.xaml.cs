using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Camera.MAUI;
using TalvoDex.Mobile.Services.BusinessLogic;
using TalvoDex.Mobile.Services.Messaging;
using Evmeria.Core.Messaging;
using TalvoDex.Mobile.Controls.UserConfiguration;
using TalvoDex.Mobile.Controls.ImageHandling;
using FFImageLoading.Maui;
using TalvoDex.Core.FrontOffice.Interfaces;

namespace TalvoDex.Mobile.Controls
{
    public partial class SignUpCompleteBillingInfoControl : ContentView
    {
    }
}
