namespace TalvoDex.Mobile.Services.Interfaces;

/// <summary>
/// Gap (missing from the first commit): the captcha that the sign-up form shows: an image, the text that
/// tells the user what to type, and the check of what the user typed.
/// </summary>
public interface ICaptchaHandler
{
    /// <summary>The captcha picture; a new one on each call.</summary>
    ImageSource GetCaptchaImage();

    /// <summary>What the user must type, as shown under the picture.</summary>
    string GetCaptchaVerificationText();

    /// <summary>Checks the text that the user typed against the captcha shown.</summary>
    CaptchaValidationResult ValidateCaptcha(string enteredText);
}

/// <summary>Gap: the result of <see cref="ICaptchaHandler.ValidateCaptcha"/>.</summary>
public class CaptchaValidationResult
{
    public bool result { get; set; }
}
