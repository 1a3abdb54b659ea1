/*
 * Maps the snake_case "data" object of a card token reply. WompiService copies each field into
 * TokenizeCardResponse and uses Id as the card token.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics.CodeAnalysis;

namespace TalvoDex.Mobile.Shared.Models.Payments.Wompi;
public class WompiCardTokenDataResponse
{
    [JsonProperty("id")]
    public string Id { get; set; }

    /// <summary>
    /// Non-nullable, so a missing value stays DateTime.MinValue; ExpiresAt behaves the same way.
    /// </summary>
    [JsonProperty("created_at")]
    public DateTime CreatedAt { get; set; }

    [JsonProperty("brand")]
    public string Brand { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("last_four")]
    public string LastFour { get; set; }

    [JsonProperty("bin")]
    public string Bin { get; set; }

    [JsonProperty("exp_year")]
    public string ExpYear { get; set; }

    [JsonProperty("exp_month")]
    public string ExpMonth { get; set; }

    [JsonProperty("card_holder")]
    public string CardHolder { get; set; }

    [JsonProperty("expires_at")]
    public DateTime ExpiresAt { get; set; }
}
