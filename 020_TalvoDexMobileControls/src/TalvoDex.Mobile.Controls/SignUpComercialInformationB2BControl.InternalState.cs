/*
 * Declares the control's nested private sealed InternalState class, which has only an empty public
 * parameterless constructor.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.IoC;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Resources;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpComercialInformationB2BControl : ContentView
{
    private sealed partial class InternalState
    {
        /// <summary>
        /// Empty body: field initializers declared on this class still run before it.
        /// </summary>
        public InternalState()
        {
        }
    }
}
