/*
 * Google login evidence that keeps the token as one entry under TOKENKEY in the inherited
 * container. Validate, Token and FromOAuthEvidence all read that entry, and ProviderType marks the
 * evidence as Google.
 */
using Evmeria.Core.Api.Enums;
using Evmeria.Core.Extensions;

namespace Evmeria.Core.Api
{
    /// <summary>
    /// OAuth Evidence for Google Login.
    /// </summary>
    public class GoogleOAuthEvidence : OAuthEvidence
    {
        /// <summary>
        /// Entry key shared by the constructor, Validate, Token and FromOAuthEvidence.
        /// </summary>
        public const string TOKENKEY = "GoogleToken";
        #region CTOR(S)

        /// <summary>
        /// Adds no token entry, so Validate fails until one is added.
        /// </summary>
        public GoogleOAuthEvidence()
        {
        }
        public GoogleOAuthEvidence(string token)
        {
            Add(TOKENKEY, token);
        }
        #endregion CTOR(S)

        #region Overrides of OAuthEvidence

        /// <summary>
        /// Checks that the entry exists first, to give a specific message, then rejects null, empty
        /// or whitespace text.
        /// </summary>
        public override (bool success, string error) Validate()
        {
            if (ContainsKey(TOKENKEY).Equals(false))
            {
                return (false, $"There is no token in the evidence. Please provide the Google Token in the constructor of the evidence.");
            }
            if (Token.IsNullOrWhiteSpace())
            {
                return (false, $"The token is null or empty. Please provide the Google Token in the constructor of the evidence.");
            }
            return (true, string.Empty);
        }

        #endregion Overrides of OAuthEvidence

        #region Public Properties

        /// <summary>
        /// Empty when the entry is missing.
        /// </summary>
        public string Token => ContainsKey(TOKENKEY) ? (this[TOKENKEY].ToString()) : string.Empty;

        /// <summary>
        /// Copied into OAuthLoginRequest.ProviderType when this evidence is assigned.
        /// </summary>
        internal override OAuthProviderType ProviderType { get; } = OAuthProviderType.Google;

        #endregion Public Properties
        /// <summary>
        /// Cast method.
        /// </summary>
        /// <param name="oauthEvidence"></param>
        /// <returns></returns>
        public static GoogleOAuthEvidence FromOAuthEvidence(OAuthEvidence oauthEvidence)
        {
            // The text of the source's token entry becomes the token of the new evidence.
            return new GoogleOAuthEvidence(oauthEvidence[TOKENKEY].ToString());
        }
    }
}
