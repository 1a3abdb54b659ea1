/*
 * Navigates to the requested view with the navigation options stored under
 * Constants.Variables.NavigationOptions. It reports true once that navigation completes, so
 * callers such as the alliance strategy skip their own fallback navigation.
 */
using Evmeria.Mobile.Core.Interfaces;
using TalvoDex.Mobile.Entity;
using Evmeria.Core.Mvvm;

namespace TalvoDex.Mobile.Services.Strategies
{
    public class JallenoNavigationStrategy : INavigationStrategy
    {
        private readonly INavigationService _navigationService;

        public JallenoNavigationStrategy(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public async Task<bool> NavigatedAsync(string viewName, NavigationOptions navigationOptions)
        {
            await this._navigationService.NavigateToAsync(viewName, new NavigationParameters
            {
                {Constants.Variables.NavigationOptions, navigationOptions}
            });
            return true;
        }
    }
}
