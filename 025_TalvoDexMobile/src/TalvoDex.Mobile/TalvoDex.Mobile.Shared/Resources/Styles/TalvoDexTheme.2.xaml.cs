/*
 * Backs a MAUI resource dictionary whose XAML is compiled at build time.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Shared.Resources.Styles;


[XamlCompilation(XamlCompilationOptions.Compile)]

public partial class TalvoDexTheme : ResourceDictionary
{
       
    public TalvoDexTheme()
    {
        // Loads the generated XAML resources into this dictionary.
        InitializeComponent();
    }
}
