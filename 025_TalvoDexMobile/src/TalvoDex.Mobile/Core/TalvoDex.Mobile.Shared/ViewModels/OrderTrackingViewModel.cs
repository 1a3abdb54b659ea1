/*
 * Shows an order's tracking steps. NavigateParameters stores the steps, builds the title from the
 * passed order number and picks the accent color. The steps are added to the bound list only about
 * one second after the view appears.
 */
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services.Constants;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    public class OrderTrackingViewModel : MobileViewModelBase
    {
        /// <summary>
        /// Starts as an empty list so appearing adds nothing if no steps were stored.
        /// </summary>
        private List<OrderInformationTrackingUI> _orderTracking = new();

        public OrderTrackingViewModel() : base()
        {
        }

        public ObservableList<OrderInformationTrackingUI> OrderTrackingSelected { get; } = new ObservableList<OrderInformationTrackingUI>();

        public override async Task OnViewAppearingAsync()
        {
            await ExcecuteFuncAsync( async () => 
            {
                // Steps are bound after a one-second pause, not during navigation.
                await Task.Delay(1000);
                OrderTrackingSelected.AddRange(_orderTracking);
            }, null);
        }

        public override void NavigateParameters(Evmeria.Core.Mvvm.INavigationParameters navigationParameters)
        {
            _orderTracking = navigationParameters.GetValue<List<OrderInformationTrackingUI>>(Variables.OrderTracking);
            // The order number arrives under the Title key and is appended to the localized
            // tracking title.
            var orderProcessed = navigationParameters.GetValue<string>(Variables.Title);
            Title = AppResources.MyOrders_Tracking_Title + " " + orderProcessed;

            var primaryColor = navigationParameters.GetValue<Color>(Variables.PrimaryColor);
            // Falls back to ResourceHelper.PrimaryColor when no color or a default color is
            // passed.
            if (primaryColor != null && !primaryColor.IsDefault())
            {
                PrimaryColor = primaryColor;
            }
            else
            {
                PrimaryColor = ResourceHelper.PrimaryColor;
            }
        }
    }
}
