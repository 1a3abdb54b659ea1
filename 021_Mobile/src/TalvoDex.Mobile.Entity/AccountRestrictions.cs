/*
 * Groups three independent flags describing the restrictions placed on an account.
 */
namespace TalvoDex.Mobile.Entity
{
    public class AccountRestrictions
    {
        public bool Requires2FA { get; set; }
        public bool ReadOnly { get; set; }
        public bool Buy { get; set; }
    }
}
