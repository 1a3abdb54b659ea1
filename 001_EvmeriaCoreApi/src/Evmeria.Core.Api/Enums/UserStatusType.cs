namespace Evmeria.Core.Api.Enums
{
    /// <summary>
    /// <list type="bullet">
    /// <item>
    ///     <term><see cref="UserStatusType.Active"/></term>
    /// </item>
    /// <item>
    ///     <term><see cref="UserStatusType.Inactive"/></term>
    /// </item>
    /// <item>
    ///     <term><see cref="UserStatusType.PasswordChangeRequired"/></term>
    /// </item>
    /// <item>
    ///     <term><see cref="UserStatusType.Unsubscribe"/></term>
    /// </item>
    /// </list>
    /// </summary>
    public enum UserStatusType
    {
        Active = 0,
        Inactive = 1,
        PasswordChangeRequired = 2,
        Unsubscribe = 3,
        Pending = 4,
        Blocked = 5,
        /// <summary>
        /// ChangePassword is an alias with the same value 2 as PasswordChangeRequired, so the two
        /// compare equal and ToString may print either name.
        /// </summary>
        ChangePassword = PasswordChangeRequired
    }
}
