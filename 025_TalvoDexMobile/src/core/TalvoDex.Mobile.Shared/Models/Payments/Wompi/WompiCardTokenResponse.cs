/*
 * Card tokenization reply: WompiService compares the status to CREATED before reading the data.
 */
using Newtonsoft.Json;

namespace TalvoDex.Mobile.Shared.Models.Payments.Wompi;

public class WompiCardTokenResponse
{
    [JsonProperty("status")]
    public string Status { get; set; }

    [JsonProperty("data")]
    public WompiCardTokenDataResponse Data { get; set; }

}
