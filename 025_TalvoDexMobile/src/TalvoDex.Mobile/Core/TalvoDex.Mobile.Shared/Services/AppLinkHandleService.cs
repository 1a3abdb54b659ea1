/*
 * Turns an incoming app link into in-app navigation. Received queues the work on the shared
 * DeepLinkTaskQueue and at once broadcasts a DeepLinkReceivedMessage. The queued task asks the
 * deep-link service to resolve the URL and records the result through the monitoring service. It
 * then routes to a product, category or manufacturer view, depending on which part of the response
 * is filled. Exceptions anywhere in the queued chain are reported through Crashes instead of
 * propagating.
 */
using CommunityToolkit.Mvvm.Messaging;
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using Evmeria.Core.Patterns;
using Evmeria.Core.Shared.Attributes;
using Microsoft.Maui.Media;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Enums;
using Evmeria.Core.Shared.Enums;
using Evmeria.Mobile.Core.Interfaces;
using Microsoft.AppCenter.Crashes;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Services.Strategies;
using TalvoDex.Mobile.Services.TaskQueue;
using TalvoDex.Mobile.Shared.Resources;
using Constants = TalvoDex.Mobile.Services.Constants;

namespace TalvoDex.Mobile.Shared.Services;

[RegisterDependency(Lifespan = Lifespan.Singleton)]
public class AppLinkHandleService : IAppLinkHandleService
{
    private readonly IDeepLinkService _deepLinkService;
    private readonly IInventoryService _inventoryService;
    private readonly IStrategyService _strategyService;
    private readonly INavigationService _navigationService;
    private readonly ICustomerCacheService _customerCacheService;
    private readonly IApplicationMonitoringService _applicationMonitoringService;
    
    public AppLinkHandleService(IDeepLinkService deepLinkService, IInventoryService inventoryService, 
                                IStrategyService strategyService, INavigationService navigationService,
                                ICustomerCacheService customerCacheService,
                                IApplicationMonitoringService applicationMonitoringService)
    {
        _deepLinkService = deepLinkService;
        _inventoryService = inventoryService;
        _strategyService = strategyService;
        _navigationService = navigationService;
        _customerCacheService = customerCacheService;
        _applicationMonitoringService = applicationMonitoringService;
    }

    /// <summary>
    /// The message is sent right after enqueueing, without waiting for the queued navigation, so
    /// listeners may get it before navigation finishes.
    /// </summary>
    public void Received(Uri uri)
    {
        DeepLinkTaskQueue.Instance.Enqueue(async () =>
        {
            await NavigateToAsync(uri);    
        });
        WeakReferenceMessenger.Default.Send(new DeepLinkReceivedMessage(uri.ToString()));
    }

    private async Task NavigateToAsync(Uri uri)
    {
        try
        {
            var request = new DeepLinkProcessUrlRequestDTO
            {
                Url = uri.ToString()
            };

            Response<DeepLinkProcessUrlResponseDTO> response = await _deepLinkService.ProcessUrlAsync(request);

            var isValidResponse = response.IsValidResponse();

            // An invalid response ends the attempt silently; nothing is navigated or reported.
            if (isValidResponse.Equals(false))
            {
                return;
            }

            await NavigateToAsync(response.Data.Payload.DeepLinkResponse);
        }
        catch (Exception exception)
        {
            // Also catches exceptions from the nested navigation overload, tagging the report with
            // this class and method name.
            Crashes.TrackError(exception, new Dictionary<string, string> {
                { "AppLinkHandleService", "NavigateToAsync" }
            });
        }
    }

    /// <summary>
    /// Checks product first, then category, then manufacturer, so a response with several parts
    /// filled goes to the product only; with none filled, the link is only tracked.
    /// </summary>
    private async Task NavigateToAsync(DeepLinkResponseDTO navigationResponse)
    {
        var customer = _customerCacheService.Get();
        var branchOffice = await CustomerHelper.GetBranchOfficeAsync();
        // Tracking happens before routing, so links that resolve to no target are still recorded.
        _applicationMonitoringService.TrackDeeplink(navigationResponse, customer, branchOffice);

        if (navigationResponse.ProductResponse.IsNotNull())
        {
            await NavigateToProductAsync(navigationResponse);
        }
        else if (navigationResponse.CategoryResponse.IsNotNull())
        {
            await NavigateToCategoryAsync(navigationResponse);
        }
        else if (navigationResponse.ManufacturerResponse.IsNotNull())
        {
            await NavigateToManufacturerAsync(navigationResponse);
        }
    }

    private async Task NavigateToCategoryAsync(DeepLinkResponseDTO navigationResponse)
    {
        var navigationOptions = ResourceHelper.GetDefaultNavigationOptions();
        // This behaviour string is also the key used below to select the platform strategy, so it
        // must match a registered strategy name.
        navigationOptions.PlatformOption.Behaviour = "Product";
        // A missing category id becomes 0 through GetValueOrDefault, as do the product and
        // manufacturer ids elsewhere.
        navigationOptions.CategoryId = navigationResponse.CategoryResponse.Id.GetValueOrDefault();
        navigationOptions.SearchType = SearchType.Category;
        navigationOptions.CategoryName = navigationResponse.CategoryResponse.Name;
        navigationOptions.DepartmentName = navigationResponse.CategoryResponse.DepartmentName;

        await _strategyService.GetStrategy<IPlatformOptionBehaviourStrategy>(navigationOptions.PlatformOption.Behaviour).Strategy.NavigateAsync(navigationOptions);
    }

    private async Task NavigateToProductAsync(DeepLinkResponseDTO navigationResponse)
    {
        // Only the product id is passed; a missing id is sent as 0.
        await _navigationService.NavigateToAsync(ViewNames.ProductDetailView, new NavigationParameters
        {
            { Constants.Variables.SelectedProductId, navigationResponse.ProductResponse.Id.GetValueOrDefault() }
        });
    }

    private async Task NavigateToManufacturerAsync(DeepLinkResponseDTO navigationResponse)
    {
        var navigationOptions = ResourceHelper.GetDefaultNavigationOptions();
        navigationOptions.PlatformOption.Name = navigationResponse.ManufacturerResponse.Name;
        navigationOptions.PlatformOption.SourceId = navigationResponse.ManufacturerResponse.Id.GetValueOrDefault();
        navigationOptions.PlatformOption.SourceBase = navigationResponse.ManufacturerResponse.SourceBase;
        navigationOptions.PlatformOption.SourceType = navigationResponse.ManufacturerResponse.SourceType;
        
        // The manufacturer view receives the whole options object under the "NavigationOptions"
        // key rather than as separate parameters.
        await _navigationService.NavigateToAsync(ViewNames.ManufacturersView, 
            new NavigationParameters
            {
                { "NavigationOptions", navigationOptions }
            });
    }
}
