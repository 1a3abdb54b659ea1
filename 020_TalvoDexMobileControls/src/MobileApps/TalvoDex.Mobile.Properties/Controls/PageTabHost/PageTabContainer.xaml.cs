/*
 * Declares a partial content view that nests a private sealed partial class with an empty
 * parameterless constructor.
 */
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using Microsoft.Maui.Controls;
using Telerik.Maui.Controls.Compatibility;


namespace TalvoDex.Mobile.Controls;

public partial class SignUpComercialInformationB2BControl : ContentView
{
    private sealed partial class ft
    {
        /// <summary>
        /// The body is empty, so this constructor runs no setup of its own.
        /// </summary>
        public ft()
        {
        }
    }
}
