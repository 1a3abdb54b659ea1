/*
 * Gives static access to the culture formatting settings held by the remote settings cache
 * service, and adds a DateTime extension that formats dates with them.
 */
using Evmeria.Core.Configuration.Settings;
using Evmeria.Core.IoC;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;

namespace TalvoDex.Mobile.Services.Helpers;

public static class CultureConfigurationHelper
{
    private static readonly IRemoteSettingsCacheService _remoteSettingsCacheService;

    /// <summary>
    /// The service is resolved only once, on first use of the class, so it must already be
    /// registered with the dependency locator by then.
    /// </summary>
    static CultureConfigurationHelper()
    {
        _remoteSettingsCacheService = DependencyLocator.GetInstance<IRemoteSettingsCacheService>();
    }


    public static CultureSetting CultureSetting
    {
        get
        {
            // Each read goes through the cache service, so callers see its current setting rather
            // than a copy taken at startup.
            return _remoteSettingsCacheService.CultureSetting;
        }
    }

    /// <summary>
    /// Uses the configured DateFormat pattern, so the output changes whenever the cached culture
    /// setting changes.
    /// </summary>
    public static string GetDateFormatted(this DateTime value)
    {
        return value.ToString(DateFormat);
    }

    public static string CurrencyFormat
    {
        get
        {
            return CultureSetting.CurrencyFormat;
        }
    }

    public static string CountryFlagUrl
    {
        get
        {
            return CultureSetting.FlagUlr;
        }
    }

    public static string DateFormat
    {
        get
        {
            return CultureSetting.DateFormat;
        }
    }

    public static string CountryName
    {
        get
        {
            return CultureSetting.CountryName;
        }
    }

}
