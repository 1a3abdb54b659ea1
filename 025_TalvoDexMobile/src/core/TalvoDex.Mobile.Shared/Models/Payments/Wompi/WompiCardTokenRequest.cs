/*
 * JSON body for card tokenization with snake_case names. IsReference set to false keeps Newtonsoft
 * from adding $id reference metadata.
 */
using Newtonsoft.Json;

namespace TalvoDex.Mobile.Shared.Models.Payments.Wompi;

[JsonObject(IsReference = false)]
public class WompiCardTokenRequest
{
    [JsonProperty("number")]
    public string Number { get; set; }

    [JsonProperty("cvc")]
    public string Cvc { get; set; }

    [JsonProperty("exp_month")]
    public string ExpMonth { get; set; }

    [JsonProperty("exp_year")]
    public string ExpYear { get; set; }

    [JsonProperty("card_holder")]
    public string CardHolder { get; set; }
}
