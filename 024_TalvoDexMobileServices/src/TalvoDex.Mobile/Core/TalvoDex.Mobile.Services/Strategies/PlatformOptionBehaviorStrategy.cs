using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services.Constants;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core.Interfaces;
using TalvoDex.Mobile.Resources;
using Microsoft.Maui.Storage;

namespace TalvoDex.Mobile.Services.Strategies;

///<summary>
/// Platform option behavior used by Product category.
///</summary>
public class ProductPlatformOptionBehaviourStrategy: IPlatformOptionBehaviourStrategy
{
    private INavigationService _navigationService;
    private IApplicationMonitoringService _applicationMonitoringService;
    private IViewNameService _viewNameService;

    ///<summary>
    /// Constructor of platform option behavior used by Product category.
    ///</summary>
    ///<param name="navigationService">Navigation service from Mobile Core Service to do the navigation service </param>
    ///<param name="applicationMonitoringService">Application monitoring service from Mobile Core Service to track the selected category </param>
    ///<param name="viewNameService">View name services where the user will need to navigate </param>
    public ProductPlatformOptionBehaviourStrategy(INavigationService navigationService, IApplicationMonitoringService applicationMonitoringService, IViewNameService viewNameService)
    {
        _navigationService = navigationService;
        _applicationMonitoringService = applicationMonitoringService;
        _viewNameService = viewNameService;
    }

    ///<summary>
    ///implementation of the method for managing product category click
    ///</summary>
    public async Task NavigateAsync(NavigationOptions navigationOptions)
    {
        var categoryId = navigationOptions.CategoryId;
        Preferences.Set(Constants.Variables.PopupCategoryId, categoryId.ToString());
        _applicationMonitoringService.TrackCategory(navigationOptions.PlatformOption.Name, navigationOptions.DepartmentName);
        await _navigationService.NavigateToAsync(
                                                _viewNameService.SearchResultsView, 
                                                new NavigationParameters()
                                                {
                                                    {"NavigationOptions", navigationOptions}
                                                });
    }
}

///<summary>
/// Platform option behavior used by Default category.
///</summary>
public class DefaultPlatformOptionBehaviourStrategy: IPlatformOptionBehaviourStrategy
{
    private IDeviceCommunicatorService _deviceCommunicatorService;

    ///<summary>
    /// Constructor of platform option behavior used by Default category.
    ///</summary>
    /// <param name="deviceCommunicatorService">Device communicator service from Mobile Core Services to do to show the messages </param>
    public DefaultPlatformOptionBehaviourStrategy(IDeviceCommunicatorService deviceCommunicatorService)
    {
        _deviceCommunicatorService = deviceCommunicatorService;    
    }
    ///<summary>
    ///implementation of the method for managing default click
    ///</summary>
    public async Task NavigateAsync(NavigationOptions navigationOptions)
    {
        await _deviceCommunicatorService.PopupAlertAsync("Ups", AppResources.Alliance_UnsupportedMessage);
    }
}
