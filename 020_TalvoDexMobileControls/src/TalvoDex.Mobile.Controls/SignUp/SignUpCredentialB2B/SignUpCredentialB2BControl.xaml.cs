using Microsoft.Maui.Controls.Xaml;
using TalvoDex.Mobile.Resources.Helpers;

namespace TalvoDex.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SignUpCredentialB2BControl : ContentView
{
    public event EventHandler PasswordChanged;

    public event EventHandler EmailChanged;

    public event EventHandler ConfirmEmailChanged;

    public SignUpCredentialB2BControl()
	{
		InitializeComponent();
    }
    private void uxPasswordRadEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        PasswordChanged?.Invoke(e, new EventArgs());
    }

    private void uxEmailRadEntry_Unfocused(object sender, FocusEventArgs e)
    {
        if(!uxEmailRadEntry.Text.Trim().Equals(string.Empty))
        {
            var _email = uxEmailRadEntry.Text.Trim();
            uxEmailRadEntry.Text = _email;
            EmailChanged?.Invoke(uxEmailRadEntry, new EventArgs());
        }
    }

    private void uxConfirmEmailRadEntry_Unfocused(object sender, FocusEventArgs e)
    {
        if (!uxConfirmEmailRadEntry.Text.Trim().Equals(string.Empty))
        {
            var _email = uxConfirmEmailRadEntry.Text.Trim();
            uxConfirmEmailRadEntry.Text = _email;
            ConfirmEmailChanged?.Invoke(!uxEmailRadEntry.Text.ToLower().Equals(uxConfirmEmailRadEntry.Text.ToLower()), new EventArgs());
        }
    }

    private void ViewPasswordImageTapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        if (uxPasswordRadEntry.IsPassword)
        {
            uxPasswordRadEntry.IsPassword = false;
            uxShowPwdImage.Source = ImageSourceHelper.GetImageFromResource("show.png");
        }
        else
        {
            uxPasswordRadEntry.IsPassword = true;
            uxShowPwdImage.Source = ImageSourceHelper.GetImageFromResource("blind.png");
        }
    }

    private void ViewConfirmPasswordImageTapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        if (uxConfirmPasswordRadEntry.IsPassword)
        {
            uxConfirmPasswordRadEntry.IsPassword = false;
            uxShowConfirmPwdImage.Source = ImageSourceHelper.GetImageFromResource("show.png");
        }
        else
        {
            uxConfirmPasswordRadEntry.IsPassword = true;
            uxShowConfirmPwdImage.Source = ImageSourceHelper.GetImageFromResource("blind.png");
        }
    }
}
