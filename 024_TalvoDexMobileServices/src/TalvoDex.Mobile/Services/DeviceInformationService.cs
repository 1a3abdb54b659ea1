/*
 * Builds a DeviceInformationDTO snapshot of the device. It includes a per-install id kept in
 * Preferences, the screen resolution, an optional GPS position and the OS API level from a
 * platform service. It also includes fingerprint availability and the platform's device and app
 * information. Any exception along the way makes the method return null rather than a partial
 * result.
 */
using Evmeria.Core.Shared.Attributes;
using Evmeria.Core.Shared.Enums;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Services.Helpers;
using Plugin.Fingerprint;

namespace TalvoDex.Mobile.Services
{
    [RegisterDependency(Lifespan = Lifespan.Singleton)]
    public class DeviceInformationService : IDeviceInformationService
    {
        readonly IApiLevelOSService _apiLevelOSService;
        public DeviceInformationService()
        {
            // Resolved through DependencyService, unlike the other services in this document,
            // which use DependencyLocator.
            _apiLevelOSService = DependencyService.Get<IApiLevelOSService>();
        }

        /// <summary>
        /// Default value passed to DeviceLocationHelper.GetLocationAsync when the caller gives no
        /// timeout.
        /// </summary>
        const int GETLOCATION_TIMEOUT = 1000;

        public async Task<DeviceInformationDTO?> GetDeviceInformationAsync(int getLocationTimeOut = GETLOCATION_TIMEOUT)
        {
            try
            {
                // The id is generated once and stored under "device_id"; later calls reuse it, so
                // it stays the same until the stored preferences are cleared.
                string deviceId = Preferences.Get("device_id", string.Empty);
                if (string.IsNullOrWhiteSpace(deviceId))
                {
                    deviceId = Guid.NewGuid().ToString();
                    Preferences.Set("device_id", deviceId);
                }

                var displayInfo = DeviceDisplay.MainDisplayInfo;
                // Width and height are joined with an "x", for example "1080x2400".
                string deviceResolution = $"{displayInfo.Width}x{displayInfo.Height}";

                bool isGpsCompatible = false;
                string latitude = string.Empty;
                string longitude = string.Empty;

                var locationResponse = await DeviceLocationHelper.GetLocationAsync(getLocationTimeOut);
                // When there is no response or it is unsuccessful, GPS is reported as unavailable
                // and latitude and longitude stay empty strings.
                if (locationResponse != null && locationResponse.Successful)
                {
                    isGpsCompatible = true;
                    // double.ToString uses the current culture, so the decimal separator can be a
                    // comma on some devices.
                    latitude = locationResponse.Location.Latitude.ToString();
                    longitude = locationResponse.Location.Longitude.ToString();
                }

                string apiLevel = _apiLevelOSService.GetApiLevel();

                var fingerPrintAvailability = await CrossFingerprint.Current.IsAvailableAsync(true);

                return new DeviceInformationDTO()
                {
                    ApiLevel = apiLevel,
                    DeviceId = deviceId,
                    DeviceManufacturer = DeviceInfo.Manufacturer,
                    DeviceName = DeviceInfo.Name,
                    DeviceResolution = deviceResolution,
                    IsFingerCompatible = fingerPrintAvailability,
                    IsGPSCompatible = isGpsCompatible,
                    OsName = DeviceInfo.Platform.ToString(),
                    OsVersion = DeviceInfo.VersionString,
                    IsJailbroken = "false",
                    Latitude = latitude,
                    Longitude = longitude,
                    DeviceModel = DeviceInfo.Model,
                    AppVersion = AppInfo.VersionString
                };
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
