/*
 * Asynchronously performs navigation from the given NavigationOptions, returning no value.
 */
using System.Threading.Tasks;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Services.Strategies
{
    public interface IPlatformOptionBehaviourStrategy
    {
        Task NavigateAsync(NavigationOptions navigationOptions);
    }
}
