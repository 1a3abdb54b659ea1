using System;

using Evmeria.Core.Api.Enums;
using Evmeria.Core.Shared;

namespace Evmeria.Core.Api
{
    /// <summary>
    /// Base class for OAuth Evidence.
    /// </summary>
    public class OAuthEvidence : Container
    {
        /// <summary>
        /// Validates if the OAuth Evidence is properly filled.
        /// </summary>
        /// <returns>Tuple.</returns>
        public virtual (bool success, string error) Validate()
        {
            throw new NotImplementedException($"Implement the proper validation for the OAuth provider.");
        }

        #region Public Properties

        /// <summary>
        /// Gets the type of the provider.
        /// </summary>
        /// <value>
        /// The type of the provider.
        /// </value>
        internal virtual OAuthProviderType ProviderType { get;}

        #endregion Public Properties
    }


}
