/*
 * Newtonsoft model of the acceptance-token reply. "data" holds merchant details plus the presigned
 * acceptance, whose token and permalink WompiService returns. "meta" maps to an empty class.
 * Status is not part of the JSON.
 */
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace TalvoDex.Mobile.Shared.Models.Payments.Wompi;

public class WompiAcceptanceTokenResponse
{
    [JsonProperty("data")]
    public WompiAcceptanceTokenResponseData Data { get; set; }

    [JsonProperty("meta")]
    public WompiAcceptanceTokenResponseMeta Meta { get; set; }

    /// <summary>
    /// Excluded from JSON, so a deserialized reply keeps "SUCCESS". WompiProxy sets "ERROR" when
    /// the request throws, and that is the only value WompiService checks.
    /// </summary>
    [JsonIgnore]
    public string Status { get; set;} = "SUCCESS";

    public class WompiAcceptanceTokenResponseData
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("contact_name")]
        public string ContactName { get; set; }

        [JsonProperty("phone_number")]
        public string PhoneNumber { get; set; }

        [JsonProperty("active")]
        public bool Active { get; set; }

        /// <summary>
        /// Typed as object, so it accepts any JSON token, including null.
        /// </summary>
        [JsonProperty("logo_url")]
        public object LogoUrl { get; set; }

        [JsonProperty("legal_name")]
        public string LegalName { get; set; }

        [JsonProperty("legal_id_type")]
        public string LegalIdType { get; set; }

        [JsonProperty("legal_id")]
        public string LegalId { get; set; }

        [JsonProperty("public_key")]
        public string PublicKey { get; set; }

        [JsonProperty("accepted_currencies")]
        public string[] AcceptedCurrencies { get; set; }

        [JsonProperty("fraud_javascript_key")]
        public string FraudJavascriptKey { get; set; }

        [JsonProperty("accepted_payment_methods")]
        public string[] AcceptedPaymentMethods { get; set; }

        /// <summary>
        /// WompiService reads AcceptanceToken and Permalink from here on a non-error status.
        /// </summary>
        [JsonProperty("presigned_acceptance")]
        public WompiAcceptanceTokenResponsePresignedAcceptance PresignedAcceptance { get; set; }
    }

    public class WompiAcceptanceTokenResponsePresignedAcceptance
    {
        [JsonProperty("acceptance_token")]
        public string AcceptanceToken { get; set; }

        [JsonProperty("permalink")]
        public string Permalink { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }

    /// <summary>
    /// Has no members, so Newtonsoft skips whatever the "meta" object contains.
    /// </summary>
    public class WompiAcceptanceTokenResponseMeta
    {
    }
}
