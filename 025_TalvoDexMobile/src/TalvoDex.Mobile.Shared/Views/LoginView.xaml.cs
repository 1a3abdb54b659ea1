/*
 * Code-behind for the login page. The constructor attaches the news viewer to this page. On
 * appearing, the page takes its full-screen mode from the view model when one is set. Tap handlers
 * move focus to the username and password entries, toggle password masking and add press feedback
 * to buttons.
 */
namespace TalvoDex.Mobile.Shared.Views
{
    public partial class LoginView : Evmeria.Mobile.Core.ContentPage
    {
        /// <summary>
        /// Expression-bodied, so every access calls GetViewModel again; nothing is cached in a
        /// field.
        /// </summary>
        private TalvoDex.Mobile.Shared.ViewModels.LoginViewModel ViewModel => GetViewModel<TalvoDex.Mobile.Shared.ViewModels.LoginViewModel>();
        public LoginView()
        {
            InitializeComponent();

            // A constructor cannot await, so this starts the call and returns before the parent is
            // set.
            UxNewsViewer.SetParentAsync(this)
                        .ConfigureAwait(false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // When the view model has no value, the page keeps whatever FullScreen it already had.
            if (ViewModel.FullScreen.HasValue)
                FullScreen = ViewModel.FullScreen.Value;
        }

        protected void UsernameImageTapGestureRecognizer_Tapped(Object sender, System.EventArgs e)
        {
            uxUsernameRadEntry.Focus();
        }

        protected void PasswordImageTapGestureRecognizer_Tapped(Object sender, System.EventArgs e)
        {
            uxPasswordRadEntry.Focus();
        }

        private void ViewPasswordImageTapGestureRecognizer_Tapped(Object sender, System.EventArgs e) 
        {
            // ShowPassword is always set to the opposite of IsPassword, so the view model tracks
            // whether the text is visible.
            if (uxPasswordRadEntry.IsPassword)
            {
                uxPasswordRadEntry.IsPassword = false;
                ViewModel.ShowPassword = true;
            }
            else
            {
                uxPasswordRadEntry.IsPassword = true;
                ViewModel.ShowPassword = false;
            }
        }

        private async void uxChatImage_Clicked(System.Object sender, System.EventArgs e)
        {
            // The image shrinks to 75% over 100 ms, then grows back over another 100 ms, a 200 ms
            // bounce in total.
            await uxChatImage.ScaleTo(0.75, 100);
            await uxChatImage.ScaleTo(1, 100);
        }

        private void RadButton_Pressed(object sender, EventArgs e)
        {
            // Senders that are not RadButton are ignored.
            if (sender is Telerik.Maui.Controls.RadButton button)
            {
                button.BackgroundColor = Microsoft.Maui.Graphics.Colors.LightGray;
            }
        }

        private void RadButton_Released(object sender, EventArgs e)
        {
            if (sender is Telerik.Maui.Controls.RadButton button)
            {
                // Releasing always restores Transparent, not the button's earlier colour.
                button.BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent;
            }
        }
    }
}
