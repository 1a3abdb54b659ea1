/*
 * Performs no navigation and reports false, so a caller such as the alliance strategy runs its own
 * navigation.
 */
using TalvoDex.Mobile.Entity;
using System.Threading.Tasks;

namespace TalvoDex.Mobile.Services.Strategies
{
    public class DefaultNavigationStrategy : INavigationStrategy
    {
        public Task<bool> NavigatedAsync(string viewName, NavigationOptions navigationOptions)
        {
            return Task.FromResult(false);
        }
    }
}
