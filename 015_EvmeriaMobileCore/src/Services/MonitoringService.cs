/*
 * Starts App Center analytics and crash reporting with a secret built from the configured iOS and
 * Android keys. It also sends analytics events with the installation id added to their parameters.
 * Init is expected to run before events are tracked.
 */
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Evmeria.Core.Extensions;
using Evmeria.Core.Shared;
using Evmeria.Core.Shared.Attributes;
using Evmeria.Mobile.Core.Interfaces;

namespace Evmeria.Mobile.Core.Services
{
    [RegisterDependency(Lifespan = Evmeria.Core.Shared.Enums.Lifespan.Singleton)]
    public class MonitoringService : IMonitoringService
    {
        /// <summary>
        /// InstallationId parameter name
        /// </summary>
        private const string InstallationId = "InstallationId";

        /// <summary>
        /// Initialize monitoring service.
        /// </summary>
        public void Init()
        {
            var configuredIOSKey = PlatformConfigurationService.AppCenterSettings.iOSKey;
            var configuredAndroidKey = PlatformConfigurationService.AppCenterSettings.AndroidKey;

            // Each configured key adds a platform segment ending in ';', then the last ';' is
            // trimmed. For example, keys A and B give "ios=A;android=B", only B gives "android=B",
            // and with neither key the empty string is passed to Start.
            var key = string.Empty;
            if (!configuredIOSKey.IsNullOrWhiteSpace())
            {
                key = $"ios={configuredIOSKey};";
            }

            if (!configuredAndroidKey.IsNullOrWhiteSpace())
            {
                key += $"android={configuredAndroidKey};";
            }

            key = key.TrimEnd(';');

            AppCenter.Start(key, typeof(Analytics), typeof(Crashes));
        }

        /// <summary>
        /// Track an event with an installation id.
        /// </summary>
        /// <param name="name">Event name.</param>
        /// <param name="parameters">Event parameters.</param>
        public void TrackEvent(string name, Parameters parameters)
        {
            // The installation id is added to the caller's Parameters object itself, so that
            // object still holds the entry after the call.
            parameters.Add(InstallationId, Application.InstallationId);
            Analytics.TrackEvent(name, parameters);
        }
    }
}
