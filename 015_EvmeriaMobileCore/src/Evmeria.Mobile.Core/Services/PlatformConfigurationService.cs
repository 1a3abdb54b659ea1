/*
 * Loads the platform, notification hub and App Center settings sections from configuration once
 * and exposes them as read-only static properties for the app's lifetime.
 */
using Evmeria.Core.Configuration;
using Evmeria.Core.IoC;
using Evmeria.Core.Serialization;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;
using Evmeria.Mobile.Core.Entity;
using Evmeria.Mobile.Core.Interfaces;

namespace Evmeria.Mobile.Core.Services;

public static class PlatformConfigurationService
{
    private const string _SECTIONKEY = "PlatformSettings";
    private const string _AZURENOTIFICATIONKEY = "AzureNotificationHubSettings";
    private const string _APPCENTERKEY = "AppCenterSettings";

    /// <summary>
    /// Runs before the first property read; all three sections are fetched together, so reading any
    /// one property loads the others too.
    /// </summary>
    static PlatformConfigurationService()
    {
        Platforms = ConfigurationManager.GetSection<PlatformSettings>(_SECTIONKEY);
        AzureNotificationHubSettings = ConfigurationManager.GetSection<AzureNotificationHubSettings>(_AZURENOTIFICATIONKEY);
        AppCenterSettings = ConfigurationManager.GetSection<AppCenterSettings>(_APPCENTERKEY);
    }

    public static PlatformSettings Platforms { get; }
    public static AzureNotificationHubSettings AzureNotificationHubSettings { get; }
    public static AppCenterSettings AppCenterSettings { get; }
}
