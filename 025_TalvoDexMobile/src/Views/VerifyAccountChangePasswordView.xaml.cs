/*
 * Builds the view from XAML compiled at build time; its constructor does nothing but call
 * InitializeComponent.
 */
using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VerifyAccountChangePasswordView
    {
        public VerifyAccountChangePasswordView()
        {
            InitializeComponent();
        }
    }
}
