/*
 * Asynchronously navigates to a view by name with options, reporting the outcome as a bool.
 */
using System.Threading.Tasks;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Services.Strategies
{
    public interface INavigationStrategy
    {
        Task<bool> NavigatedAsync(string viewName, NavigationOptions navigationOptions);
    }
}
