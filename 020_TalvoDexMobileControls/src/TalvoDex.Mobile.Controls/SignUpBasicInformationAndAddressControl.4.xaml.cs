/*
 * Declares, within the XAML-compiled sign-up content view, a private sealed nested CapturedState
 * type whose only member here is an empty parameterless constructor.
 */
using System.Net.Mail;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using TalvoDex.Core.DTO.Customer;
using TalvoDex.Mobile.Entity.Customer;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.ExceptionManagement;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpBasicInformationAndAddressControl : ContentView
{
    private sealed partial class CapturedState
    {
        /// <summary>
        /// Sets no state itself; any field initializers of CapturedState run before this empty
        /// body.
        /// </summary>
        public CapturedState()
        {
        }
    }
}
