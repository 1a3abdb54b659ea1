using TalvoDex.Core.Shared.Utilities;
using TalvoDex.Mobile.Services.Interfaces;
using TalvoDex.Mobile.Services.Services;
using System.Windows.Input;

namespace TalvoDex.Mobile.Controls;

public partial class SignUpBasicInformationAndAddressControl : ContentView
{
    private bool captchaValidate;
    /// <summary>
    /// This field is assigned only through InitializeCaptchaService.
    /// </summary>
    public ICaptchaHandler captchaService;

    public Command ChangePasswordVisibilityCommand { private set; get; }
    public Command ChangeConfirmPasswordVisibilityCommand { private set; get; }
    public bool PasswordPeek { get; set; }
    public bool ConfirmPasswordPeek { get; set; }

    // Command for opening the image picker UI
    public Command PickAndShowCommand { private set; get; }


    #region Constructor
    /// <summary>
    /// initialize component and binding context
    /// </summary>
    public SignUpBasicInformationAndAddressControl()
	{
		InitializeComponent();
        BackgroundColor = Color.FromArgb("#F5F5F5");
        ChangePasswordVisibilityCommand = new Command(ChangePasswordVisibility);
        ChangeConfirmPasswordVisibilityCommand = new Command(ChangeConfirmPasswordVisibility);
        PickAndShowCommand = new Command(OpenImagePicker);
    }
    #endregion

    #region Commands

    /// <summary> 
    /// Open the image picker UI 
    /// </summary> 
    private async void OpenImagePicker()
    {
        // The picker returns null when the user cancels, and in that case the current image is
        // kept.
        var result = await MediaPicker.Default.PickPhotoAsync();
        if (result != null)
        {
            picker.Source = ImageSource.FromStream(await result.OpenReadAsync());
        }
    }

    /// <summary>
    /// ChangeVisibility
    /// </summary>
    public bool IsPasswordPeakChecked
    {
        get => PasswordPeek;
        set
        {
            PasswordPeek = value;
            // The command flips PasswordPeek right after it is assigned, so the getter then
            // returns the opposite of the value just set.
            ChangePasswordVisibilityCommand.Execute(null);
        }

    }

    /// <summary>
    /// ChangeVisibility
    /// </summary>
    public bool IsConfirmPasswordPeakChecked
    {
        get => ConfirmPasswordPeek;
        set
        {
            ConfirmPasswordPeek = value;
            // The command flips ConfirmPasswordPeek right after it is assigned, so the getter then
            // returns the opposite of the value just set.
            ChangeConfirmPasswordVisibilityCommand.Execute(null);
        }
    }

    /// <summary>
    /// Enable the password peek
    /// </summary>
    private void ChangePasswordVisibility()
    {
        // Because the IsPasswordPeakChecked setter stores its value and then runs this toggle, the
        // stored flag ends up as the opposite of the value set, so setting true makes the text
        // visible.
        PasswordPeek = !PasswordPeek;
        txtPassword.IsPassword = PasswordPeek;
    }

    /// <summary>
    /// Enable the confirm password peek
    /// </summary>
    private void ChangeConfirmPasswordVisibility()
    {
        ConfirmPasswordPeek = !ConfirmPasswordPeek;
        confirmPassword.IsPassword = ConfirmPasswordPeek;
    }
    #endregion

    #region Event Handlers
    /// <summary>
    /// Handles the text changed event of the password entry., We have to handle password and confirm password manually
    /// as we are not binding these as we are sending both hash and captcha values
    /// </summary>
    private void txtPassword_TextChanged(object sender, TextChangedEventArgs e)
    {
        // The cast throws if BindingContext is not a SignUpViewModel, and a null context fails on
        // the next line.
        TalvoDex.Mobile.Resources.ViewModels.SignUpViewModel viewModel = (TalvoDex.Mobile.Resources.ViewModels.SignUpViewModel)BindingContext;
        viewModel.Password = txtPassword.Text;
    }
    /// <summary>
    /// Handles the text changed event of the confirm password entry.
    /// </summary>
    private void confirmPassword_TextChanged(object sender, TextChangedEventArgs e)
    {
        TalvoDex.Mobile.Resources.ViewModels.SignUpViewModel viewModel = (TalvoDex.Mobile.Resources.ViewModels.SignUpViewModel)BindingContext;
        viewModel.ConfirmPassword = confirmPassword.Text;
    }

    /// <summary>
    /// Handles the focus changed event of the confirm password entry.
    /// </summary>
    private void confirmPassword_FocusChanged(object sender, FocusEventArgs e)
    {
        if(e.IsFocused == true)
        {
            // The border is blue while focused and grey otherwise, and the same pair is used for
            // the password entry.
            confirmPasswordEntry.BorderColor = Color.FromArgb("#4C6EF9");
        }
        else
        {
            confirmPasswordEntry.BorderColor = Color.FromArgb("#E1E1E1");
        }
    }

    /// <summary>
    /// Handles the focus changed event of the password entry.
    /// </summary>
    private void txtPassword_FocusChanged(object sender, FocusEventArgs e)
    {
        if (e.IsFocused == true)
        {
            passwordEntry.BorderColor = Color.FromArgb("#4C6EF9");
        }
        else
        {
            passwordEntry.BorderColor = Color.FromArgb("#E1E1E1");
        }
    }

    /// <summary>
    /// Initializes the captcha service and sets up the captcha image and verification text.
    /// </summary>
    public void InitializeCaptchaService(ICaptchaHandler service)
    {
        // This must run before OnRegenerateCaptchaButtonClicked or ValidateCaptcha, because both
        // dereference captchaService.
        captchaService = service;
        HintImage.Source = captchaService.GetCaptchaImage();
        // The label combines the service's verification text with a fixed suffix, for example "X
        // in above picture".
        VerificationText.Text = $"{captchaService.GetCaptchaVerificationText()} in above picture";
    }

    /// <summary>
    /// Handles the click event for the button that regenerates the captcha image.
    /// </summary>
    public void OnRegenerateCaptchaButtonClicked(object sender, TappedEventArgs e)
    {
        HintImage.Source = captchaService.GetCaptchaImage();
        VerificationText.Text = $"{captchaService.GetCaptchaVerificationText()} in above picture";
    }

    /// <summary>
    /// Enter Key Completion Handler
    /// </summary>
    private void On_Go_Clicked(object sender, EventArgs e)
    {
        // The Go key on this field moves focus to the email field.
        email.Focus();
    }

    /// <summary>
    /// Enter Key Completion Handler for the captcha
    /// </summary>
    private void Captcha_Go_Clicked(object sender, EventArgs e)
    {
        // This hides the five FormatResult views and clears FormatConverter around validation, and
        // the call after validation shows them and clears FormatConverter again.
        IsFormatConverterEnabled(false);
        ValidateCaptcha();
        IsFormatConverterEnabled(true);
        email.Focus();
    }

    /// <summary>
    /// Method to run the captcha validation
    /// </summary>
    private async void captchaReEnter_FocusChanged(object sender, FocusEventArgs e)
    {
        if (e.IsFocused == false)
        {
            // The short wait comes before the view model value is read on focus loss.
            await Task.Delay(100);
            TalvoDex.Mobile.Resources.ViewModels.SignUpViewModel viewModel = (TalvoDex.Mobile.Resources.ViewModels.SignUpViewModel)BindingContext;
            if (string.IsNullOrEmpty(viewModel.SecurityCodeReEnter.Value))
            {
                // This resets the flag so that an emptied entry does not keep an earlier
                // successful result.
                captchaValidate = false;
                return;
            }
            ValidateCaptcha();
        }

    }

    private void fName_TextChanged(object sender, TextChangedEventArgs e)
    {
        TalvoDex.Mobile.Resources.ViewModels.SignUpViewModel viewModel = (TalvoDex.Mobile.Resources.ViewModels.SignUpViewModel)BindingContext;
        // The placeholder label mirrors the entered first name and is blanked when the name is
        // null or empty.
        if (!string.IsNullOrEmpty(viewModel.FirstName.Value))
        {
            fNamePlaceHolder.Text = viewModel.FirstName.Value;
        }
        else
        {
            fNamePlaceHolder.Text = "";
        }
    }

    private void lName_TextChanged(object sender, TextChangedEventArgs e)
    {
        TalvoDex.Mobile.Resources.ViewModels.SignUpViewModel viewModel = (TalvoDex.Mobile.Resources.ViewModels.SignUpViewModel)BindingContext;
        // The placeholder label mirrors the entered last name and is blanked when the name is null
        // or empty.
        if (!string.IsNullOrEmpty(viewModel.LastName.Value))
        {
            lNamePlaceHolder.Text = viewModel.LastName.Value;
        }
        else
        {
            lNamePlaceHolder.Text = "";
        }
    }

    #endregion

    #region Private Method

    /// <summary>
    /// Validate Captcha
    /// </summary>
    private void ValidateCaptcha()
    {
        TalvoDex.Mobile.Resources.ViewModels.SignUpViewModel viewModel = (TalvoDex.Mobile.Resources.ViewModels.SignUpViewModel)BindingContext;
        // Empty input returns without touching captchaValidate or the border, so the previous
        // state and colour remain.
        if (string.IsNullOrEmpty(viewModel.SecurityCodeReEnter.Value))
        {
            return;
        }

        var captchaResult = captchaService.ValidateCaptcha(viewModel.SecurityCodeReEnter.Value);
        // captchaValidate always reflects the most recent non-empty validation attempt.
        captchaValidate = captchaResult.result;

        if (captchaResult.result)
        {
            CaptchaEntryBorder.BorderColor = Color.FromArgb("#4C6EF9");
        }
        else
        {
            // A failed attempt also loads the cross-image resource, and a passing attempt leaves
            // FormatConverter unchanged.
            FormatConverter = GeneralExtensions.GetResourceDictionaryResource("imageWithCrossResource");
            CaptchaEntryBorder.BorderColor = Color.FromArgb("#FF0008");
        }
    }

    public dynamic FormatConverter { get; set; }

    /// <summary>
    /// Disable Cross Image Conversion
    /// </summary>
    /// <param name="disable"></param>
    private void IsFormatConverterEnabled(bool disable)
    {
        // Despite the parameter name, passing true makes the views visible and false hides them.
        FormatResult1.IsVisible = disable;
        FormatResult2.IsVisible = disable;
        FormatResult3.IsVisible = disable;
        FormatResult4.IsVisible = disable;
        FormatResult5.IsVisible = disable;
        FormatConverter = null;
    }
    #endregion

    #region EntryCompletion

    private void BtnCountry_Go_Completed(object sender, EventArgs e)
    {
        // The Go key toggles the dropdown, so pressing it twice opens and then closes the list.
        if (CountryDropDownList.IsOpen)
        {
            CountryDropDownList.IsOpen = false;
        }
        else
        {
            CountryDropDownList.IsOpen = true;
        }
    }  

    private void txtEmail_CompleteCommand(object sender, EventArgs e)
    {
        // Completing the email entry moves focus to the password field.
        txtPassword.Focus();
    }

    private void txtEmail_ReturnCommand(object sender, EventArgs e)
    {
        // Change the text of the primary button to "Next"
        HandleKeyboardActionButton(txtEmail, "Next");
    }

    private void txtphoneNumber_ReturnCommand(object sender, EventArgs e)
    {
        // Change the text of the primary button to "Next"
        HandleKeyboardActionButton(txtphoneNumber, "Next");
    }

    private void txtStreet_ReturnCommand(object sender, EventArgs e)
    {
        // Change the text of the primary button to "Next"
        HandleKeyboardActionButton(txtStreet, "Next");
    }

    private void txtZipCode_ReturnCommand(object sender, EventArgs e)
    {
        // Change the text of the primary button to "Next"
        HandleKeyboardActionButton(txtZipCode, "Next");
    }
    #endregion
}
