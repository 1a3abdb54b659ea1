/*
 * Lists a kit's component items. The title is built from the order-number string and the items are
 * appended to the bound list, both taken from the navigation parameters.
 */
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services.Constants;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    public class OrderKitDetailViewModel : MobileViewModelBase
    {
        public ObservableList<OrderInformationItemUI> OrderDetails { get; } = new ObservableList<OrderInformationItemUI>();

        public OrderKitDetailViewModel() : base()
        { }

        public override void NavigateParameters(Evmeria.Core.Mvvm.INavigationParameters navigationParameters)
        {
            // Read as a string because the order-detail view passes OrderNumber.Value here, not
            // the whole order.
            var orderProcessed = navigationParameters.GetValue<string>(Variables.OrderProcessed);
            Title = "Detalle de la Orden " + orderProcessed;
            var orderDetails = navigationParameters.GetValue<List<OrderInformationItemUI>>(Variables.OrderDetails);
            OrderDetails.AddRange(orderDetails);
        }
    }
}
