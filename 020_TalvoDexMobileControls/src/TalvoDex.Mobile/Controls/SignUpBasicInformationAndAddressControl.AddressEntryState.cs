/*
 * Gives the private nested AddressEntryState class of the sign-up control an empty public
 * parameterless constructor.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Camera.MAUI;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;

namespace TalvoDex.Mobile.Controls;

public partial class SignUpBasicInformationAndAddressControl : ContentView
{
    private sealed partial class AddressEntryState
    {
        /// <summary>
        /// Runs no code, so each field keeps its initializer or default value.
        /// </summary>
        public AddressEntryState(){ }
    }
}
