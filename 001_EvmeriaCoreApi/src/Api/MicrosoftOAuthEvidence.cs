/*
 * Microsoft login evidence whose ProviderType marks it as Microsoft; OAuthLoginRequest copies this
 * value when the evidence is assigned.
 */
using Evmeria.Core.Api.Enums;


namespace Evmeria.Core.Api
{
    public class MicrosoftOAuthEvidence : OAuthEvidence
    {
        #region Overrides of OAuthEvidence

        internal override OAuthProviderType ProviderType => OAuthProviderType.Microsoft;

        public override (bool success, string error) Validate()
        {
            return base.Validate();
        }

        #endregion Overrides of OAuthEvidence
    }
}
