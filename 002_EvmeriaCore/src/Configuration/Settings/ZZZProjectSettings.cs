namespace Evmeria.Core.Configuration.Settings;

/// <summary>
/// Class to store Project Settings.
/// </summary>
public class ZZZProjectSettings
{
    /// <summary>
    /// Get or Set License Name.
    /// </summary>
    public string? LicenseName { get; set; }
    
    /// <summary>
    /// Get or Set License Key.
    /// </summary>
    public string? LicenseKey { get; set; }
}
