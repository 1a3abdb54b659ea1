/*
 * Builds the view from XAML compiled at build time, through InitializeComponent in the
 * constructor.
 */
using Microsoft.Maui.Controls.Xaml;

namespace TalvoDex.Mobile.Shared.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VerifyAccountChangePasswordSecurityQuestionView
    {
        public VerifyAccountChangePasswordSecurityQuestionView()
        {
            InitializeComponent();
        }
    }
}
