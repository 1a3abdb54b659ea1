namespace TalvoDex.Mobile.Resources.ViewModels;

/// <summary>
/// Gap (missing from the first commit): the sign-up view model that SignUpBasicInformationAndAddressControl's
/// password, captcha and name handlers read and write. Only the members those handlers use.
/// </summary>
public class SignUpViewModel
{
    public string? Password { get; set; }
    public string? ConfirmPassword { get; set; }
    public SignUpField FirstName { get; } = new();
    public SignUpField LastName { get; } = new();
    public SignUpField SecurityCodeReEnter { get; } = new();
}

/// <summary>Gap: a sign-up form field: the value the user typed.</summary>
public class SignUpField
{
    public string? Value { get; set; }
}
