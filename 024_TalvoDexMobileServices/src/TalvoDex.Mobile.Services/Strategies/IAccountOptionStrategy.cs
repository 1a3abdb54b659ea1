/*
 * Strategy that asynchronously produces one AccountOption and takes no arguments.
 */
using System.Threading.Tasks;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Services.Strategies
{
    public interface IAccountOptionStrategy
    {
        Task<AccountOption> GetOptionAsync();
    }
}
