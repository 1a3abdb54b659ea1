/*
 * Gives the system definition id for the device's platform, read from the Android or iOS
 * configuration and parsed on first use.
 */
using Evmeria.Core.Shared;
using Evmeria.Core.Shared.Attributes;
using System;

namespace Evmeria.Mobile.Core.Services
{
    [RegisterDependency(Evmeria.Core.Shared.Enums.Lifespan.Singleton)]
    public class MobilePlatformService : IPlatformService
    {
        private Guid _systemDefId;
        public Guid SystemDefId
        {
            get
            {
                // Guid.Empty means the id is not resolved yet. On any platform other than Android
                // or iOS it stays empty and the check runs again on each read. Guid.Parse throws
                // if the configured text is not a GUID.
                if (_systemDefId.Equals(Guid.Empty))
                {
                    if (Microsoft.Maui.Devices.DeviceInfo.Platform.Equals(Microsoft.Maui.Devices.DevicePlatform.Android))
                    {
                        _systemDefId = Guid.Parse(PlatformConfigurationService.Platforms.Android.SystemDefId);
                    }
                    else if (Microsoft.Maui.Devices.DeviceInfo.Platform.Equals(Microsoft.Maui.Devices.DevicePlatform.iOS))
                    {
                        _systemDefId = Guid.Parse(PlatformConfigurationService.Platforms.iOS.SystemDefId);
                    }
                }
                return _systemDefId;
            }
        }
    }
}
