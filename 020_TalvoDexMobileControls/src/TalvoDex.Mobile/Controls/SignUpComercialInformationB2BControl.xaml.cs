/*
 * Declares a MAUI ContentView control containing a private sealed nested type, Local, whose
 * parameterless constructor has an empty body.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Controls {

    public partial class SignUpComercialInformationB2BControl : ContentView {

        #region Nested Types

        private sealed partial class Local {

            public Local() {
            }

        }

        #endregion

    }

}
