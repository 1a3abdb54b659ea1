/*
 * Resource dictionary whose XAML-compiled resources are loaded on construction through
 * DetectTheme, which only runs InitializeComponent.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace TalvoDex.Mobile.Shared.Resources.Styles;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TalvoDexTheme : ResourceDictionary
{
    public TalvoDexTheme()
    {
        // The dictionary's entries exist only after this call loads the compiled XAML.
        DetectTheme();
    }

    public void DetectTheme() => InitializeComponent();

    private sealed partial class ThemeScope
    {
        public ThemeScope()
        {
        }
    }
}
