/*
 * Handles an alliance platform option. It first records the category and department in application
 * monitoring. It then lets the navigation strategy registered for the option's behaviour try to
 * open the account sub-options view. If that strategy reports it navigated, nothing more happens;
 * otherwise the alliances web view opens as a modal with the same navigation options.
 */
using Evmeria.Core.Patterns;
using Evmeria.Mobile.Core.Interfaces;
using TalvoDex.Mobile.Entity;
using System.Threading.Tasks;
using Evmeria.Core.Mvvm;

namespace TalvoDex.Mobile.Services.Strategies
{
    public class AlliancePlatformOptionBehaviourStrategy : IPlatformOptionBehaviourStrategy
    {
        private readonly INavigationService _navigationService;
        private readonly IApplicationMonitoringService _applicationMonitoringService;
        private readonly IStrategyService _strategyService;
        private readonly IViewNameService _viewNameService;

        public AlliancePlatformOptionBehaviourStrategy(INavigationService navigationService, IApplicationMonitoringService applicationMonitoringService,
            IStrategyService strategyService, IViewNameService viewNameService)
        {
            _navigationService = navigationService;
            _applicationMonitoringService = applicationMonitoringService;
            _strategyService = strategyService;
            _viewNameService = viewNameService;
        }

        public async Task NavigateAsync(NavigationOptions navigationOptions)
        {
            _applicationMonitoringService.TrackCategory(navigationOptions.CategoryName, navigationOptions.DepartmentName);
            // A DefaultNavigationStrategy returns false here, which leads to the modal web view; a
            // JallenoNavigationStrategy navigates and returns true, which ends the method.
            if (await _strategyService.GetStrategy<INavigationStrategy>(navigationOptions.PlatformOption.Behaviour)
                .Strategy
                .NavigatedAsync(this._viewNameService.AccountSubOptionsView, navigationOptions))
            {
                return;
            }
            await this._navigationService.NavigateToModalAsync(this._viewNameService.AlliancesWebView, new NavigationParameters
            {
                {Constants.Variables.NavigationOptions, navigationOptions}
            });
        }
    }
}
