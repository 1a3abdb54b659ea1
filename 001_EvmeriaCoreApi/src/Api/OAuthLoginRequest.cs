using Evmeria.Core.Api.Enums;

using Newtonsoft.Json;

namespace Evmeria.Core.Api
{
    /// <summary>
    /// Login Request for OAuth providers.
    /// </summary>
    public class OAuthLoginRequest : LoginRequest
    {
        #region Public Properties

        private OAuthEvidence _evidence;

        /// <summary>
        /// Gets or sets the evidence to provide to the Login Request.
        /// </summary>
        /// <value>
        /// The evidence.
        /// </value>
        public OAuthEvidence Evidence
        {
            get => _evidence;
            set => SetEvidence(value);
        }

        /// <summary>
        /// Gets the type of the provider.
        /// </summary>
        /// <value>
        /// The type of the provider.
        /// </value>
        [JsonProperty]
        public virtual OAuthProviderType ProviderType { get; private set; }
        #endregion Public Properties

        /// <summary>
        /// Configures the Login Request with the OAuth evidence.
        /// </summary>
        /// <param name="evidence">The evidence.</param>
        private void SetEvidence(OAuthEvidence evidence)
        {
            _evidence = evidence;
            ProviderType = _evidence.ProviderType;
        }
    }
}
