using Microsoft.Extensions.Configuration;
using System;
using System.ComponentModel;

namespace Evmeria.Core.Configuration.Entity;

/// <summary>
/// Class that represents app config settings based on IConfiguration.
/// </summary>
public class AppSettings
{
    private readonly IConfigurationSection _configurationSection;

    private AppSettings() { }

    internal AppSettings(IConfiguration configuration) => _configurationSection = configuration.GetSection("AppSettings");

    /// <summary>
    /// This method gets the system name.
    /// </summary>
    public string? SystemName => this["SystemName"];

    /// <summary>
    /// This method gets the app name.
    /// </summary>
    public string? AppName => this["AppName"];

    /// <summary>
    /// This method gets the system guid key.
    /// </summary>
    public Guid SystemDefId => Guid.Parse(this["SystemDefId"]!);

    /// <summary>
    /// This method gets the log path to save logs.
    /// </summary>
    public string LogPath => this["LogPath"]!;

    /// <summary>
    /// This property return the timeout in minutes to invalid access link. (default value = 10).
    /// </summary>
    public int AccessLinkTimeoutInMinutes => GetSettingValue("AccessLinkTimeoutInMinutes", 10);

    /// <summary>
    /// Token timeout in minutes (default value = 10).
    /// </summary>
    public int SecurityCodeTimeoutInMinutes => GetSettingValue("SecurityCodeTimeoutInMinutes", 10);

    /// <summary>
    /// (session security) This property return the timeout in days to invalid session. (default value = 365 days).
    /// </summary>
    public int SessionTimeoutInDays => GetSettingValue("SessionTimeoutInDays", 365);

    /// <summary>
    /// This property return count of retries of authentication (default value = 0)
    /// </summary>
    public int AuthenticationRetryCount => GetSettingValue("AuthenticationRetryCount", 0);

    /// <summary>
    /// This property return the timeout in minutes to invalidate the authentication. (default value = 15)
    /// </summary>
    public int AuthenticationRetryIntervalInMinutes => GetSettingValue("AuthenticationRetryIntervalInMinutes", 15);

    /// <summary>
    /// Returns true in case of AuthenticationRetryCount is greater than zero.
    /// </summary>
    public bool IsAuthenticationRetryActive => AuthenticationRetryCount > 0;

    /// <summary>
    /// This method gets the hash algorithm.
    /// </summary>
    public string AuthenticationHashAlgorithm => GetSettingValue("AuthenticationHashAlgorithm", string.Empty)!;

    public string? this[string key] => _configurationSection[key];

    #region Methods

    public TSetting? GetSettingValue<TSetting>(string key, TSetting? defaultValue)
    {
        var value = this[key];

        return string.IsNullOrEmpty(value) ? defaultValue : GetValue<TSetting>(value);
    }

    private static TSetting? GetValue<TSetting>(string? @string)
    {
        var result = default(TSetting);

        if (typeof(TSetting).IsGenericType && typeof(TSetting).GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
        {
            result = (TSetting?)Convert.ChangeType(@string, Nullable.GetUnderlyingType(typeof(TSetting))!)!;
        }
        else if (@string is not null)
        {
            try
            {
                result = (TSetting?)TypeDescriptor.GetConverter(typeof(TSetting)).ConvertFromInvariantString(@string);
            }
            catch (Exception)
            {
                return result;
            }
        }

        return result;
    }

    #endregion
}
