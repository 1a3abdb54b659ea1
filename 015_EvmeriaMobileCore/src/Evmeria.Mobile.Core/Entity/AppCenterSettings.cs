namespace Evmeria.Mobile.Core.Entity;

/// <summary>
/// App Center Settings
/// </summary>
public class AppCenterSettings
{
    #region Properties

    /// <summary>
    /// Gets or sets the Android key
    /// </summary>
    public string? AndroidKey { get; set; }

    /// <summary>
    /// Gets or sets the iOS key
    /// </summary>
    public string? iOSKey { get; set; }

    #endregion
}
