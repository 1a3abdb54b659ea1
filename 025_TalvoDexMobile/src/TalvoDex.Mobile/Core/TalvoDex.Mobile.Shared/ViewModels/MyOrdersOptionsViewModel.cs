/*
 * Turns the commands that came with an order into tappable options and runs the one tapped.
 * NavigateParameters must run first: it stores the order, the title, the option list and the color
 * that every later step reads. A tapped option goes through ExecuteOptionAsync. That method either
 * hands the order to the base's phone or rating command, or builds a detail or tracking list and
 * opens that view modally, passing on the stored order and color. External orders take their lists
 * from the order itself; other orders ask the store account order service.
 */
namespace TalvoDex.Mobile.Shared.ViewModels;

using Evmeria.Core.Mvvm;
using Microsoft.Maui.Graphics;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using System.Windows.Input;
using Constants = TalvoDex.Mobile.Services.Constants;

/// <summary>
/// Las opciones de un pedido (MyOrdersOptionsView): los comandos disponibles que trae el pedido. Cada opción, según su
/// ActionCommand, abre el detalle o el seguimiento del pedido, llama al asesor o califica al transportador.
/// </summary>
internal class MyOrdersOptionsViewModel : MyOrdersViewModelBase
{
    /// <summary>
    /// ActionCommand values that ExecuteOptionAsync matches exactly; an option with any other value
    /// does nothing when tapped.
    /// </summary>
    private const string OrderDetailCommand = "OrderDetail";
    private const string OrderTrackingCommand = "OrderTracking";
    private const string CallSellerCommand = "CallSeller";
    private const string RatingCommandName = "Rating";

    private OrderInformationUI _order;
    /// <summary>
    /// Kept as received, beside the sorted Options, so it can be passed on to the detail view.
    /// </summary>
    private List<AvailableCommandByUIModuleSummaryDTO> _orderOptions;

    public ObservableList<AvailableCommandByUIModuleSummaryDTO> Options { get; } = new();

    public ICommand ExecuteOptionsCommand { get; }

    public MyOrdersOptionsViewModel(IStoreAccountOrderService storeAccountOrderService, IOrderManagerService orderManagerService, IRatingService ratingService, ICustomerCacheService customerCacheService) : base(storeAccountOrderService, orderManagerService, ratingService, customerCacheService)
    {
        // Each tap passes its option as the command parameter to ExecuteOptionAsync.
        ExecuteOptionsCommand = new Command<AvailableCommandByUIModuleSummaryDTO>(async option => await ExecuteOptionAsync(option));

        // The rating popup shown from here uses the transporter's texts.
        RatingPopupTextLabel = AppResources.Rating_Transporter_RatingPopupTextLabel;
        RatingPopupCommentsTextLabel = AppResources.Rating_Transporter_RatingPopupCommentsTextLabel;
        RatingPopupButtonText = AppResources.Rating_Transporter_RatingPopupButtonText;
        RatingPopupCloseButtonText = AppResources.Rating_Transporter_RatingPopupCloseButtonText;
    }

    public override void NavigateParameters(INavigationParameters navigationParameters)
    {
        _order = navigationParameters.GetValue<OrderInformationUI>(Constants.Variables.OrderProcessed);
        Title = navigationParameters.GetValue<string>(Constants.Variables.Title);
        // A missing option list becomes empty, so Options ends up empty rather than failing;
        // options are shown by ascending Secuence, e.g. 3, 1, 2 becomes 1, 2, 3.
        _orderOptions = navigationParameters.GetValue<List<AvailableCommandByUIModuleSummaryDTO>>(Constants.Variables.OrderOptions) ?? new();
        Options.Clear();
        Options.AddRange(_orderOptions.OrderBy(o => o.Secuence));

        var primaryColor = navigationParameters.GetValue<Color>(Constants.Variables.PrimaryColor);
        // A null color leaves the base's PrimaryColor as it was.
        if (primaryColor != null)
        {
            PrimaryColor = primaryColor;
        }
    }

    private bool IsExternalOrder => _order.OrderType.Equals(OrderType.External);

    private async Task ExecuteOptionAsync(AvailableCommandByUIModuleSummaryDTO option)
    {
        // A null option switches on null and matches no case, so nothing runs.
        switch (option?.ActionCommand)
        {
            case CallSellerCommand:
                PhoneNumberCommand.Execute(_order);
                break;
            case RatingCommandName:
                ShowRatingPopupCommand.Execute(_order);
                break;
            case OrderDetailCommand:
                // The work runs inside the base's ExcecuteFuncAsync with
                // ExceptionHandlerHelper.HandleConnectionException as its error handler.
                await ExcecuteFuncAsync(async () =>
                {
                    // External orders build the list from their own details, a null list counting
                    // as empty; other orders fetch the list from the service.
                    var details = IsExternalOrder
                        ? OrderInformationHelper.GetOrderInformationItemUIList(_order.ExternalOrderDetails ?? new())
                        : await GetOrderDetailsAsync();
                    await _navigationService.NavigateToModalAsync(ViewNames.OrderDetailView, new NavigationParameters
                    {
                        { Constants.Variables.OrderProcessed, _order }, { Constants.Variables.OrderDetails, details },
                        { Constants.Variables.OrderOptions, _orderOptions }, { Constants.Variables.PrimaryColor, PrimaryColor }
                    });
                }, ExceptionHandlerHelper.HandleConnectionException);
                break;
            case OrderTrackingCommand:
                await ExcecuteFuncAsync(async () =>
                {
                    var tracking = IsExternalOrder
                        ? OrderInformationHelper.GetOrderInformationTrackingUIList(_order.ExternalOrderStatuses ?? new())
                        : await GetOrderTrackingAsync();
                    await _navigationService.NavigateToModalAsync(ViewNames.OrderTrackingView, new NavigationParameters
                    {
                        { Constants.Variables.OrderTracking, tracking }, { Constants.Variables.Title, _order.OrderNumber.Value },
                        { Constants.Variables.PrimaryColor, PrimaryColor }
                    });
                }, ExceptionHandlerHelper.HandleConnectionException);
                break;
        }
    }

    private async Task<List<OrderInformationItemUI>> GetOrderDetailsAsync()
    {
        var response = await _storeAccountOrderService.GetAllOrderDetailSummaryAsync(new OrderDetailSummaryCardRequestDTO { OrderId = _order.OrderId });
        // An invalid response gives an empty list, so the detail view still opens.
        return response.IsValidResponse() ? OrderInformationHelper.GetOrderInformationItemUIList(response.Data.Payload.EntityCollection) : new();
    }

    private async Task<List<OrderInformationTrackingUI>> GetOrderTrackingAsync()
    {
        var response = await _storeAccountOrderService.GetAllOrderTrackingSummaryAsync(new OrderTrackingSummaryCardRequestDTO { OrderId = _order.OrderId });
        return response.IsValidResponse() ? OrderInformationHelper.GetOrderInformationTrackingUIList(response.Data.Payload.EntityCollection) : new();
    }
}
