/*
 * Supplies an AccountOption made by its default constructor, as an already completed task with no
 * service call.
 */
using TalvoDex.Mobile.Entity;
using System.Threading.Tasks;

namespace TalvoDex.Mobile.Services.Strategies
{
    public class DefaultAccountOptionStrategy : IAccountOptionStrategy
    {
        public Task<AccountOption> GetOptionAsync()
        {
            var accountOption = new AccountOption();
            return Task.FromResult(accountOption);
        }
    }
}
