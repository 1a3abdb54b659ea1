/*
 * Declares part of a ContentView-derived control and nests a private sealed partial class whose
 * declaration here holds only an empty public constructor.
 */
using CommunityToolkit.Maui.Core;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls;
using Telerik.Maui.Controls;
using TalvoDex.Core.FrontOffice.Interfaces;
using Telerik.Maui.Controls.Compatibility;
using Telerik.Maui.Controls.Compatibility.AutoCompleteView;

namespace TalvoDex.Mobile.Controls;

public partial class SignUpBasicInformationAndAddressControl : ContentView
{
    private sealed partial class dp
    {

        /// <summary>
        /// Takes no arguments and runs no code of its own.
        /// </summary>
        public dp()
        {
        }
    }
}
