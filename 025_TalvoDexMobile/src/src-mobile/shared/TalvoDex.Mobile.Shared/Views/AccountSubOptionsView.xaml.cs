/*
 * Page code-behind whose constructor only builds the layout declared in XAML.
 */
namespace TalvoDex.Mobile.Shared.Views
{
    public partial class AccountSubOptionsView : Evmeria.Mobile.Core.ContentPage
    {
        public AccountSubOptionsView()
        {
            // Must run before any code touches the XAML-declared controls.
            InitializeComponent();
        }
    }
}
