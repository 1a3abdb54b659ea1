/*
 * View model for a screen listing the customer's external orders within a date range, with rating
 * popup texts taken from the transporter resources. Default date filters are set at construction,
 * and orders load on first appearance only while the list is empty. A load sends the cached
 * customer's identification and the current filter dates, adopts the server's date range when it
 * returns one, and then either replaces the list or shows the response message in an alert.
 */
using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using TalvoDex.Mobile.Resources;

namespace TalvoDex.Mobile.Shared.ViewModels;
internal class MyExternalOrdersViewModel : MyOrdersViewModelBase
{
    public MyExternalOrdersViewModel(IStoreAccountOrderService storeAccountOrderService, IOrderManagerService orderManagerService, IRatingService ratingService, ICustomerCacheService customerCacheService)
        : base(storeAccountOrderService, orderManagerService, ratingService, customerCacheService)
    {
        Title = AppResources.MyOrders_External_Title;

        RatingPopupTextLabel = AppResources.Rating_Transporter_RatingPopupTextLabel;
        RatingPopupCommentsTextLabel = AppResources.Rating_Transporter_RatingPopupCommentsTextLabel;
        RatingPopupButtonText = AppResources.Rating_Transporter_RatingPopupButtonText;
        RatingPopupCloseButtonText = AppResources.Rating_Transporter_RatingPopupCloseButtonText;
        SetDefaultsDateFilters();
    }

    public override void NavigateParameters(INavigationParameters navigationParameters)
    {
        // Set before the base call, so the flag is already true while the base handles the
        // navigation parameters.
        ShowMyExternalOrdersControl = true;
        base.NavigateParameters(navigationParameters);
    }

    public override async Task OnViewAppearingAsync()
    {
        await base.OnViewAppearingAsync();

        // Loading only when the list is empty keeps the existing orders when the user returns to
        // this view.
        if (Orders.Count.Equals(0))
        {
            await ExcecuteFuncAsync(LoadOrdersAsync);
        }

        // Raised on every appearance, even with no load, so bindings reread ShowDateLabels.
        OnPropertyChanged("ShowDateLabels");
    }

    protected override async Task LoadOrdersAsync()
    {
        // The setter and getter passed last let the wrapper track busy state through IsProcessing,
        // and connection exceptions go to the shared handler.
        await ExcecuteFuncAsync(async () =>
        {
            var customer = _customerCacheService.Get();

            OrderManagerExternalRequestDTO orderManagerExternalDTO = new()
            {
                CustomerIdentification = customer?.BasicInformation?.Identification,
                ShowIn = "UIModules_ExternalOrders",
                StartDate = FilterFrom,
                EndDate = FilterTo
            };

            var response = await _orderManagerService.GetAllExternalOrderAsync(orderManagerExternalDTO);

            // The server's dates replace the filters only when both start and end are present; if
            // only one comes back, both filters stay unchanged.
            if (response?.Data?.Payload?.StartDate != null && response != null && response.Data?.Payload?.EndDate != null)
            {
                FilterFrom = response.Data.Payload.StartDate;
                FilterTo = response.Data.Payload.EndDate;
            }

            if (response.IsValidResponse())
            {
                // The list is cleared only on a valid response, so a failed call leaves the
                // previous orders on screen.
                Orders.Clear();
                if (response.Data.Payload.ExternalOrders.Any())
                {
                    var theOrders = OrderInformationHelper.GetOrderInformationUIList(response.Data.Payload.ExternalOrders);
                    Orders.AddRange(theOrders);
                }
            }
            else
            {
                await _deviceCommunicatorService.PopupAlertAsync(Title, response.GetUserMessageWithWildcard());
            }
        }, isProcessing => IsProcessing = isProcessing, () => IsProcessing, ExceptionHandlerHelper.HandleConnectionException);
    }
}
