/*
 * Loads the latest order summaries for the my-orders screen and puts them into the inherited
 * Orders collection. Navigation sets the screen title from the passed account option and turns on
 * the my-orders control. Every time the view appears, LoadOrdersAsync runs again. The base class's
 * date-filter commands also call that same override after applying or clearing a filter.
 */
namespace TalvoDex.Mobile.Shared.ViewModels;

using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Extensions;
using Constants = TalvoDex.Mobile.Services.Constants;

internal class MyOrdersViewModel : MyOrdersViewModelBase
{
    public MyOrdersViewModel(IStoreAccountOrderService storeAccountOrderService, IOrderManagerService orderManagerService, IRatingService ratingService, ICustomerCacheService customerCacheService) : base(storeAccountOrderService, orderManagerService, ratingService, customerCacheService)
    {
    }

    public override void NavigateParameters(Evmeria.Core.Mvvm.INavigationParameters navigationParameters)
    {
        NavigationOptions = navigationParameters.GetValue<NavigationOptions>(Constants.Variables.NavigationOptions);

        Title = NavigationOptions.AccountOption.Label;
        ShowMyOrdersControl = true;
    }

    public override async Task OnViewAppearingAsync()
    {
        // Reloads on every appearance, so returning to the screen refreshes the list.
        await ExcecuteFuncAsync(LoadOrdersAsync);
    }

    protected override async Task LoadOrdersAsync()
    {
        await base.ExcecuteFuncAsync(
            async () =>
            {
                // The request sets only ShowIn, which identifies the calling module to the
                // service.
                var response = await _storeAccountOrderService.GetAllLastOrderSummaryAsync
                    (
                        new Core.DTO.OrderSummaryCardRequestDTO
                        {
                            ShowIn = "UIModules_MyOrders"
                        }
                    );

                if (response.IsValidResponse())
                {
                    // An empty collection skips the update, so whatever Orders already holds stays
                    // on screen.
                    if (response.Data.Payload.EntityCollection.Any())
                    {
                        var orders = Helpers.OrderInformationHelper.GetOrderInformationUIList(response.Data.Payload.EntityCollection);

                        // Clearing before AddRange replaces the list, so repeated loads do not
                        // pile up duplicate cards.
                        Orders.Clear();
                        Orders.AddRange(orders);
                    }
                }
                else
                {
                    // When the response is invalid, Orders is left untouched and the user sees an
                    // alert titled with the screen title.
                    await _deviceCommunicatorService.PopupAlertAsync(Title, response.GetUserMessageWithWildcard());
                }
            },
            isProcessing =>
            {
                // The setter and the getter below let the helper drive and read IsProcessing
                // around the work.
                IsProcessing = isProcessing;
            },
            () => IsProcessing,
            Helpers.ExceptionHandlerHelper.HandleConnectionException);
    }
}
