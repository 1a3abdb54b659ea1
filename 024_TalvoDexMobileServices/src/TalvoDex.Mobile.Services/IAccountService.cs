/*
 * Asynchronously fetches the whole account option collection, or one AccountOption returned by
 * GetJallenoOptionAsync.
 */
using System.Threading.Tasks;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Services
{
    public interface IAccountService
    {
        Task<AccountOptionCollection> GetOptionCollectionAsync();

        Task<AccountOption> GetJallenoOptionAsync();
    }
}
