using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Core.DTO.Enums;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Controls
{
    /// <summary>
    /// The registration component that allows users to enter basic information and address.
    /// </summary>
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
