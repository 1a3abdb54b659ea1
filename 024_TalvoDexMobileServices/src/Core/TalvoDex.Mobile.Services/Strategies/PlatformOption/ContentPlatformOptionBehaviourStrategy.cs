/*
 * Handles a content platform option. It records the category, sub-category and department in
 * application monitoring, then opens the tips view as a modal. The view receives a flag marking it
 * as modal, the category id and the navigation options.
 */
using Evmeria.Mobile.Core.Interfaces;
using TalvoDex.Mobile.Entity;
using System.Threading.Tasks;
using Evmeria.Core.Mvvm;

namespace TalvoDex.Mobile.Services.Strategies
{
    public class ContentPlatformOptionBehaviourStrategy : IPlatformOptionBehaviourStrategy
    {
        private readonly INavigationService _navigationService;
        private readonly IApplicationMonitoringService _applicationMonitoringService;
        private readonly IViewNameService _viewNameService;

        public ContentPlatformOptionBehaviourStrategy(INavigationService navigationService, IApplicationMonitoringService applicationMonitoringService, IViewNameService viewNameService)
        {
            _navigationService = navigationService;
            _applicationMonitoringService = applicationMonitoringService;
            _viewNameService = viewNameService;
        }

        public async Task NavigateAsync(NavigationOptions navigationOptions)
        {
            _applicationMonitoringService.TrackSubCategory(navigationOptions.CategoryName, navigationOptions.SubCategoryName, navigationOptions.DepartmentName);
            // Replaces any account option on the passed options with a new one labelled with the
            // category name, so the tips view gets that label; the caller's object is changed as
            // well.
            navigationOptions.AccountOption = new AccountOption { Label = navigationOptions.CategoryName };
            await this._navigationService.NavigateToModalAsync(this._viewNameService.MyTipsView, new NavigationParameters
            {
                {Constants.Variables.IsMyTipsModal, true },
                {Constants.Variables.CategoryId, navigationOptions.CategoryId },
                {Constants.Variables.NavigationOptions, navigationOptions }
            });
        }
    }
}
