/*
 * Code-behind for a password change page: tapping a field's icon focuses that field, tapping its
 * view icon passes the view model, the entry and a selector for that field's visibility flag to
 * PasswordHelper, and each edit of the new password sends its text to the view model.
 */
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views;

public partial class ChangePasswordView : Evmeria.Mobile.Core.ContentPage
{
    #region CONSTRUCTORS
    public ChangePasswordView()
    {
        // Builds the controls declared in the page markup, which the handlers below reference by
        // name.
        InitializeComponent();
    }
    #endregion

    #region METHODS
    private void CurrentPassowrdImageTapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        UxCurrentPasswordRadEntry.Focus();
    }

    private void NewPassowrdImageTapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        UxNewPasswordRadEntry.Focus();
    }

    private void ConfirmPassowrdImageTapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        UxConfirmPasswordRadEntry.Focus();
    }

    private void ViewCurrentPasswordImageTapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        // The selector names which of the three visibility flags applies, so one helper serves all
        // three fields.
        PasswordHelper.ShowPasswordRadEntry(BindingContext as ChangePasswordViewModel, UxCurrentPasswordRadEntry, m => m.ShowCurrentPassword);
    }

    private void ViewNewPasswordImageTapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        PasswordHelper.ShowPasswordRadEntry(BindingContext as ChangePasswordViewModel, UxNewPasswordRadEntry, m => m.ShowNewPassword);
    }

    private void ViewConfirmPasswordImageTapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        PasswordHelper.ShowPasswordRadEntry(BindingContext as ChangePasswordViewModel, UxConfirmPasswordRadEntry, m => m.ShowConfirmPassword);
    }

    private void UxNewPasswordRadEntry_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Only the new-password field updates the strength level, using the text after the edit.
        if (e != null)
            (BindingContext as ChangePasswordViewModel).SetStrongPasswordLevel(e.NewTextValue);
    }
    #endregion
}
