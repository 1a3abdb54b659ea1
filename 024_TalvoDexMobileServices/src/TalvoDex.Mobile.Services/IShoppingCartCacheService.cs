/*
 * Declares one asynchronous operation that loads the shopping cart cache.
 */
using System.Threading.Tasks;

namespace TalvoDex.Mobile.Services
{
    public interface IShoppingCartCacheService
    {
        Task LoadShoppingCartCacheAsync();
    }
}
