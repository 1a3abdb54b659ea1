/*
 * Resource dictionary whose entries come from its paired XAML, which is compiled at build time.
 */
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls;
namespace TalvoDex.Mobile.Shared.Resources.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ButtonStyles : global::Microsoft.Maui.Controls.ResourceDictionary
    {
        public ButtonStyles()
        {
            // Without this call, the dictionary stays empty.
            InitializeComponent();
        }
    }
}
