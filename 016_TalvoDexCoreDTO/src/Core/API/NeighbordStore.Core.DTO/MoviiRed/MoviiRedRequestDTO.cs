/*
 * Request for the MoviiRed service that pairs customer and address ids with the device and
 * location details below.
 */
using Newtonsoft.Json;
using System;

namespace TalvoDex.Core.DTO.MoviiRed
{
    public class MoviiRedRequestDTO
    {
        /// <summary>
        /// These two ids have no JsonProperty attribute, unlike the nested objects below.
        /// </summary>
        public Guid CustomerId { get; set; }
        public Guid CustomerAddressId { get; set; }

        [JsonProperty("deviceInformation")]
        public MoviiRedDeviceInformationDTO DeviceInformation { get; set; }

        [JsonProperty("locationInfo")]
        public MoviiRedLocationInformationDTO LocationInfo { get; set; }
    }
}
