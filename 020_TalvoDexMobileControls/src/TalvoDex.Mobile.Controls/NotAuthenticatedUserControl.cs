/*
 * A MAUI content view that lets callers show or hide its modal bar through a write-only property.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Layouts;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui;
namespace TalvoDex.Mobile.Controls {
    [global::Microsoft.Maui.Controls.Xaml.XamlCompilation(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
    public partial class NotAuthenticatedUserControl : global::Microsoft.Maui.Controls.ContentView {

        public NotAuthenticatedUserControl() {
            // Loads the XAML layout and assigns UxModalBar, which the setter below needs.
            InitializeComponent();
        }

        /// <summary>
        /// There is no getter, so the bar's visibility cannot be read back through this property.
        /// </summary>
        public bool IsVisibleModalBar {
            set {
                this.UxModalBar.IsVisible = value;
            }
        }
    }
}
