/*
 * Device coordinates for MoviiRed, sent as latitude and longitude strings.
 */
using Newtonsoft.Json;

namespace TalvoDex.Core.DTO.MoviiRed
{
    public class MoviiRedLocationInformationDTO
    {
        [JsonProperty("latitude")]
        public string Latitude { get; set; }

        [JsonProperty("longitude")]
        public string Longitude { get; set; }
    }
}
