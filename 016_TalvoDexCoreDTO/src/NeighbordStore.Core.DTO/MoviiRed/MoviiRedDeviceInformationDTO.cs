/*
 * Device details sent to MoviiRed. Each property is mapped by JsonProperty to a lower camel-case
 * JSON name such as deviceId or osVersion.
 */
using Newtonsoft.Json;

namespace TalvoDex.Core.DTO.MoviiRed
{
    public class MoviiRedDeviceInformationDTO
    {
        [JsonProperty("deviceId")]
        public string DeviceId { get; set; }

        [JsonProperty("imei")]
        public string Imei { get; set; }

        [JsonProperty("deviceName")]
        public string DeviceName { get; set; }

        [JsonProperty("deviceManufacturer")]
        public string DeviceManufacturer { get; set; }

        [JsonProperty("deviceResolution")]
        public string DeviceResolution { get; set; }

        /// <summary>
        /// IsRooted, IsFingerCompatible and IsGPSCompatible serialize as JSON booleans, while
        /// IsJailbroken is declared as a string.
        /// </summary>
        [JsonProperty("isRooted")]
        public bool IsRooted { get; set; }

        [JsonProperty("isJailbroken")]
        public string IsJailbroken { get; set; }

        [JsonProperty("isFingerCompatible")]
        public bool IsFingerCompatible { get; set; }

        [JsonProperty("isGPSCompatible")]
        public bool IsGPSCompatible { get; set; }

        [JsonProperty("osName")]
        public string OsName { get; set; }

        [JsonProperty("osVersion")]
        public string OsVersion { get; set; }

        /// <summary>
        /// ApiLevel is a string, so a numeric level is written as quoted text.
        /// </summary>
        [JsonProperty("apiLevel")]
        public string ApiLevel { get; set; }
    }


}
