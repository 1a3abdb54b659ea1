/*
 * Snapshot of a client device. It holds the device identifiers and name, maker, model and
 * resolution, root and jailbreak status, fingerprint and GPS support, OS name and version, API
 * level, location and app version.
 */
namespace TalvoDex.Core.DTO
{
    public class DeviceInformationDTO
    {
        public string DeviceId { get; set; }

        public string Imei { get; set; }

        public string DeviceName { get; set; }

        public string DeviceManufacturer { get; set; }

        public string DeviceResolution { get; set; }

        public bool IsRooted { get; set; }

        /// <summary>
        /// Stored as a string, not a bool like IsRooted, so its values are not limited to true or
        /// false.
        /// </summary>
        public string IsJailbroken { get; set; }

        public bool IsFingerCompatible { get; set; }

        public bool IsGPSCompatible { get; set; }

        public string OsName { get; set; }

        public string OsVersion { get; set; }

        public string ApiLevel { get; set; }

        /// <summary>
        /// Latitude and Longitude are strings, so no numeric format or range is checked here.
        /// </summary>
        public string Latitude { get; set; }

        public string Longitude { get; set; }

        public string DeviceModel { get; set; }

        public string AppVersion { get; set; }

    }
}
