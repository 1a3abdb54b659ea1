/*
 * Code-behind for a MAUI content view whose XAML layout is compiled at build time.
 */
using System.CodeDom.Compiler;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyExternalOrdersControl : ContentView
    {
        public MyExternalOrdersControl()
        {
            // Builds the view's elements from its XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
