/*
 * Saves restrictions derived from an Account, returning them, and reads back the stored
 * restrictions.
 */
using Evmeria.Core.Api;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Services
{
    public interface IAccountCacheService
    {
        AccountRestrictions SaveAccountRestrictions(Account account);
        AccountRestrictions GetAccountRestrictions();
    }
}
