/*
 * Code-behind for a XAML-compiled MAUI content view; its constructor only builds the view from the
 * paired markup.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

using TalvoDex.Mobile.Controls;
using TalvoDex.Mobile.Resources;

using Telerik.Maui.Controls;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AddressesControl : ContentView
{
    #region Life cycle method

    public AddressesControl()
    {
        // Without this call, the view tree declared in XAML is never created and the control
        // renders empty.
        InitializeComponent();
    }

    #endregion

}
