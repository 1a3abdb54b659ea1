namespace Evmeria.Core.Api.Enums
{
    /// <summary>
    /// <list type="bullet">
    /// <item>
    ///     <term><see cref="OAuthProviderType.Google"/></term>
    /// </item>
    /// <item>
    ///     <term><see cref="OAuthProviderType.Microsoft"/></term>
    /// </item>
    /// <item>
    ///     <term><see cref="OAuthProviderType.Facebook"/></term>
    /// </item>
    /// </list>
    /// </summary>
    public enum OAuthProviderType
    {
        /// <summary>
        /// Zero is the default for an unset enum, so an uninitialised value reads as NaN.
        /// </summary>
        NaN = 0,

        Google = 1,

        Microsoft = 2,

        Facebook = 3
    }
}
