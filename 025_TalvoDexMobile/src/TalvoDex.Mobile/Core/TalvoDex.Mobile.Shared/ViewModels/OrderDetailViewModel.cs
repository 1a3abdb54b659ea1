/*
 * Shows one order, its line items and an options button. The order, items, option list and accent
 * color all come in through navigation parameters. NavigateParameters fills the items and flags at
 * once but keeps the order in a private field. About one second after the view appears,
 * OnViewAppearingAsync copies that field into the bound SelectedOrder and sets
 * ShowOrderInformation. Both commands read SelectedOrder, so they depend on that step having run.
 * Tapping an item that has components opens the kit-detail modal. The options command opens the
 * options modal with a color chosen by order type.
 */
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using System.Linq;
using System.Windows.Input;
using NavigationParameters = Evmeria.Core.Mvvm.NavigationParameters;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    public class OrderDetailViewModel : MobileViewModelBase
    {
        /// <summary>
        /// Bound order, set only once the appearing delay has passed.
        /// </summary>
        private OrderInformationUI _selectedOrder;
        /// <summary>
        /// Order received from navigation, held until OnViewAppearingAsync publishes it.
        /// </summary>
        private OrderInformationUI _selectedOrderInternal;
        /// <summary>
        /// Passed unchanged to the options view; only its count decides HasOptions.
        /// </summary>
        private List<AvailableCommandByUIModuleSummaryDTO> _orderOptions;
        private bool _showOrderInformation;
        private bool _showAditionalOrderInformation;
        private bool _hasOptions;

        public ObservableList<OrderInformationItemUI> OrderDetails { get; } = new ObservableList<OrderInformationItemUI>();

        public ICommand DisplayOrderKitDetailsCommand { get; }
        public ICommand ViewOptionsCommand { get; }

        public OrderDetailViewModel() : base()
        {
            DisplayOrderKitDetailsCommand = new Command<OrderInformationItemUI>(async (OrderInformationItemUI detail) => await DisplayOrderKitDetailsAsync(detail));
            ViewOptionsCommand = new Command(async () => await ViewOptionsAsync());
        }

        public override async Task OnViewAppearingAsync()
        {
            await ExcecuteFuncAsync(async () => 
            {
                // The order is not exposed until one second after appearing, so the order section
                // binds late and ShowOrderInformation turns on at that point.
                await Task.Delay(1000);
                SelectedOrder = _selectedOrderInternal;
                ShowOrderInformation = true;
            }, null);
        }

        public override void NavigateParameters(Evmeria.Core.Mvvm.INavigationParameters navigationParameters)
        {
            _selectedOrderInternal = navigationParameters.GetValue<OrderInformationUI>(Variables.OrderProcessed);
            Title = AppResources.MyOrders_Detail_Title + " " + _selectedOrderInternal?.OrderNumber.Value;
            
            var orderDetails = navigationParameters.GetValue<List<OrderInformationItemUI>>(Variables.OrderDetails);
            // AddRange appends to the existing collection rather than replacing it.
            OrderDetails.AddRange(orderDetails);

            _orderOptions = navigationParameters.GetValue<List<AvailableCommandByUIModuleSummaryDTO>>(Variables.OrderOptions);
            // True only when the list is non-null and has at least one entry; null or empty both
            // give false.
            HasOptions = _orderOptions != null && _orderOptions.Any();
            // The extra order section is shown only for orders of type Pedidospr.
            ShowAditionalOrderInformation = _selectedOrderInternal.OrderType.Equals(OrderType.Pedidospr);

            var primaryColor = navigationParameters.GetValue<Color>(Variables.PrimaryColor);
            // A caller that passes no color, or a default one, gets ResourceHelper.PrimaryColor
            // instead.
            if(primaryColor != null && !primaryColor.IsDefault())
            {
                PrimaryColor = primaryColor;
            }
            else
            {
                PrimaryColor = ResourceHelper.PrimaryColor;
            }
        }

        public OrderInformationUI SelectedOrder
        {
            get => _selectedOrder;
            set => SetProperty(ref _selectedOrder, value);
        }

        public bool ShowOrderInformation
        {
            get => _showOrderInformation;
            set => SetProperty(ref _showOrderInformation, value);
        }

        public bool ShowAditionalOrderInformation
        {
            get => _showAditionalOrderInformation;
            set => SetProperty(ref _showAditionalOrderInformation, value);
        }

        public bool HasOptions
        {
            get => _hasOptions;
            set => SetProperty(ref _hasOptions, value);
        }

        private async Task DisplayOrderKitDetailsAsync(OrderInformationItemUI orderDetailSummaryCard)
        {
            await ExcecuteFuncAsync(async () =>
            { 
                // Items with null or empty Components do nothing when tapped.
                if(orderDetailSummaryCard.Components != null && orderDetailSummaryCard.Components.Any())
                {
                    // The order number goes as a plain string, which is the type
                    // OrderKitDetailViewModel reads. The components are converted into an item UI
                    // list for display.
                    NavigationParameters navigationParameters = new NavigationParameters { { Variables.OrderProcessed, SelectedOrder.OrderNumber.Value },
                            { Variables.OrderDetails, OrderInformationHelper.GetOrderInformationItemUIList(orderDetailSummaryCard.Components) } };

                    await _navigationService.NavigateToModalAsync(ViewNames.OrderKitDetailView, navigationParameters);
                }
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        private async Task ViewOptionsAsync()
        {
            await ExcecuteFuncAsync(async () =>
            {
                // The check uses the order's own AvailableCommandByUIModules, not HasOptions. So
                // the modal opens only when that list has entries.
                if (SelectedOrder.AvailableCommandByUIModules != null && SelectedOrder.AvailableCommandByUIModules.Any())
                {
                    // For example, an Automaticbillingvalid order passes JallenoColor. Every other
                    // type passes PrimaryColor, which the receiving view falls back to anyway.
                    var color = SelectedOrder.OrderType.Equals(OrderType.Automaticbillingvalid) ? ResourceHelper.JallenoColor : ResourceHelper.PrimaryColor;

                    NavigationParameters navigationParameters = new NavigationParameters { { Variables.OrderProcessed, SelectedOrder },
                            { Variables.Title, SelectedOrder.OrderNumber.Value }, { Variables.OrderOptions, _orderOptions }, { Variables.PrimaryColor, color } };

                    await _navigationService.NavigateToModalAsync(ViewNames.MyOrdersOptionsView, navigationParameters);
                }

            }, ExceptionHandlerHelper.HandleConnectionException);
        }
    }
}
