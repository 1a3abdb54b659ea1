/*
 * Maps the JSON fields of a Google OAuth token response onto properties through their JsonProperty
 * names. Every field is kept as a string, including the exp and expires_in numbers and the
 * email_verified flag, so callers must parse them themselves.
 */
using Newtonsoft.Json;

namespace Evmeria.Core.Api.OAuth.Google
{
    public class GoogleTokenResponse
    {
        [JsonProperty("azp")]
        public string Azp { get; set; }

        [JsonProperty("aud")]
        public string Aud { get; set; }

        [JsonProperty("sub")]
        public string Sub { get; set; }

        [JsonProperty("scope")]
        public string Scope { get; set; }

        [JsonProperty("exp")]
        public string Exp { get; set; }

        [JsonProperty("expires_in")]
        public string ExpiresIn { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("email_verified")]
        public string EmailVerified { get; set; }

        [JsonProperty("access_type")]
        public string AccessType { get; set; }

        [JsonProperty("error_description")]
        public string ErrorDescription { get; set; }

    }
}
