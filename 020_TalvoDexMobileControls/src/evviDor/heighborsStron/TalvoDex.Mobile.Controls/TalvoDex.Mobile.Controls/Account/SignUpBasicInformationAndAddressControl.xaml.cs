using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.DTO.HelperDTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Helpers.Custom.Exceptions;
using TalvoDex.Mobile.Entity.Delegates;
using TalvoDex.Mobile.Entity.Helpers;
using TalvoDex.Mobile.Services.EventAggregators;
using TalvoDex.Mobile.Services.LocationManager.Interfaces;
using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Controls
{
    /// <summary>
    /// The registration component that allows users to enter basic information and address.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignUpBasicInformationAndAddressControl : ContentView
    {
        private sealed class CallbackState
        {
            public CallbackState()
            {
            }
        }
    }
}
