/*
 * Declares a partial MAUI ContentView whose only members here are a private nested Scope class and
 * its nested InnerScope class, neither holding any state.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services;

namespace TalvoDex.Mobile.Controls;
public partial class SignUpBasicInformationAndAddressControl : ContentView
{
    private sealed class Scope
    {
        internal sealed class InnerScope
        {
            /// <summary>
            /// The constructor takes no arguments and runs no code, so creating an InnerScope sets
            /// nothing up.
            /// </summary>
            public InnerScope()
            {
            }
        }
    }
}
