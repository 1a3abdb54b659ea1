/*
 * Drives the checkout summary screen. It takes purchase order information passed in on navigation,
 * shows its checkouts, address and total, and, once the user confirms, submits the shopping cart
 * as one order group. After the server answers, order data is copied onto the matching checkouts
 * and purchases are tracked. Then either a web payment page opens for an unpaid bank-transfer
 * checkout, or the cart is cleared and the ending view is shown. A MessagingCenter signal from the
 * web payment view sets a flag, so the next appearance fetches the order summary instead of
 * reloading checkouts. NavigateParameters must run before OnViewAppearingAsync, which reads the
 * stored information.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using Evmeria.Mobile.Core.Enums;
using Evmeria.Mobile.Core.Interfaces;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using Constants = TalvoDex.Mobile.Services.Constants.Variables;
using GroupStoreCartMapper = TalvoDex.Mobile.Mapper.StoreCartGroupValidationsMapper;

namespace TalvoDex.Mobile.Shared.ViewModels;

[SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
internal class CheckoutResumeViewModel : MobileViewModelBase
{
    #region Global Variables

    private readonly ICustomerCacheService _customerCacheService;
    private readonly ITradeService _tradeService;
    private readonly IShoppingCartService _shoppingCartService;
    private readonly IApplicationMonitoringService _applicationMonitoringService;
    private readonly IOrderManagerService _orderManagerService;
    private readonly IDeviceInformationService _deviceInformationService;

    /// <summary>
    /// Set only in NavigateParameters, and read without a null check by OnViewAppearingAsync and
    /// ProcessOrderAsync, so navigation must supply it.
    /// </summary>
    private PurchaseOrderInformationUI _purchaseOrderInformation;
    /// <summary>
    /// Backing field for OrderProcessing, which ExcecuteFuncAsync reads and toggles through the
    /// getter and setter passed to it during order submission.
    /// </summary>
    private bool _orderProcessing;
    private CustomerAddressInformationDTO _selectedAddress;
    #endregion

    #region Constructors

    public CheckoutResumeViewModel(ICustomerCacheService customerCacheService, ITradeService tradeService,
        IShoppingCartService shoppingCartService, IApplicationMonitoringService applicationMonitoringService,
        IOrderManagerService orderManagerService, IDeviceInformationService deviceInformationService)
    {
        _customerCacheService = customerCacheService;
        _applicationMonitoringService = applicationMonitoringService;
        _orderManagerService = orderManagerService;
        _deviceInformationService = deviceInformationService;
        _tradeService = tradeService;
        _shoppingCartService = shoppingCartService;

        Title = AppResources.Checkout_Resume_Title;

        ProcessPurchaseOrderCommand = new Command(async () => { await ProcessPurchaseOrderAsync(); });

        // Registered here and removed in OnViewClosingAsync. The handler only raises the flag; the
        // follow-up work runs the next time this view appears.
        MessagingCenter.Subscribe<WebPaymentNavigatorViewModel>(this, Constants.WebCheckoutProcessed,
            (sender) => { WebPaymentProcessed = true; });

        // Read once at construction; ProcessOrderAsync passes its BasicInformation to purchase
        // tracking.
        Customer = _customerCacheService.Get();
    }

    #endregion

    #region Privates

    private async Task ProcessPurchaseOrderAsync()
    {
        // Nothing is submitted unless the user chooses OK. The callback runs ProcessOrderAsync
        // under ExcecuteFuncAsync, and an exception from it leads to the generic order error
        // popup.
        await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_Resume_ProcessOrderMessage,
            AppResources.AlertButtons_OkButton, AppResources.AlertButtons_CancelButton, AlertType.OkCancel, async () =>
            {
                await ExcecuteFuncAsync(async () => { await ProcessOrderAsync(); },
                    (orderProcessing) => OrderProcessing = orderProcessing, () => OrderProcessing, (ex) =>
                    {
                        _deviceCommunicatorService.PopupAlertAsync(Title,
                            AppResources.Checkout_Resume_ErrorOrderProcessMessage);
                    });
            });
    }

    private async Task ProcessOrderAsync()
    {
        // The cart is filled in with branch office, installation, network, terms acceptance,
        // platform and device data before it is mapped into the order request.
        var shoppingCart = await _shoppingCartService.GetAsync();
        var branchOffice = await CustomerHelper.GetBranchOfficeAsync();

        shoppingCart.BranchOfficeId = branchOffice.Id;
        shoppingCart.DeviceAddress = Evmeria.Mobile.Core.Application.InstallationId;
        // Returns an empty string if the device lookup takes longer than two seconds, so a slow
        // lookup cannot hold up the order.
        shoppingCart.ClientIPAddress = await GetIPAddresses();
        shoppingCart.ClientImei = "";
        shoppingCart.AcceptCreditTerms = _purchaseOrderInformation.AcceptPayrollDiscount;
        shoppingCart.AcceptancePoliciesId = _purchaseOrderInformation.AcceptancePoliciesId;
        shoppingCart.OperatingSystem = DeviceInfo.Platform.ToString();
        shoppingCart.SystemVersion = AppInfo.VersionString;
        var deviceInformation = await _deviceInformationService.GetDeviceInformationAsync();
        shoppingCart.DeviceInformation = deviceInformation?.ToJSON();

        // Combines the cart with the displayed Checkouts into the group cart sent to the server,
        // using the Create mapping mode.
        var groupStoreCart = GroupStoreCartMapper.MapToGroupStoreCart(shoppingCart, Checkouts,
            MapToStoreCartEnum.Create, true);

        var request = new CreateOrderGroupRequestDTO { Entity = groupStoreCart };
        var response = await _tradeService.CreateOrderGroupAsync(request);
        // A flagged error or an unsuccessful payload ends the flow. The popup text is built from
        // the payload's user message together with the generic error text, and the cart is left
        // uncleared so the order can be retried.
        if (response.Data.HasErrors || response.Data.Payload.Successful.Equals(false))
        {
            var message = response.Data.Payload.UserMessage.GetUserMessageWithWildcard(
                AppResources.Checkout_Resume_ErrorOrderProcessMessage, Environment.NewLine);
            await _deviceCommunicatorService.PopupAlertAsync(Title, message);
            return;
        }

        // update order ids
        foreach (var item in response.Data.Payload.Entity.Orders)
        {
            // Returned orders are matched to checkouts by DistributorReferenceCode, and the first
            // match wins. An order with no matching checkout is ignored.
            var checkoutWithOrder = Checkouts
                .Where((x) => x.DistributorReferenceCode.Equals(item.DistributorReferenceCode)).FirstOrDefault();
            if (checkoutWithOrder != null)
            {
                checkoutWithOrder.OrderId = item.Id;
                checkoutWithOrder.OrderCode = item.Code;
                checkoutWithOrder.OrderStatus = item.OrderStatus;
                // For a bank-transfer checkout this message is later used as the payment URL.
                checkoutWithOrder.PaymentTransactionMessage = item.PaymentTransactionMessage;
            }
        }

        foreach (var checkout in Checkouts)
        {
            // Picks the cart items whose InternalId appears in this checkout's store items, so
            // each purchase event carries only that checkout's items.
            var storeItemCollection = shoppingCart.Items.Where((item) =>
                checkout.StoreItemCartCollection.Any((storeItem) => storeItem.InternalId.Equals(item.InternalId)));

            var orderItemCollection = new OrderItemCollectionDTO();
            orderItemCollection.AddRange(storeItemCollection);

            _applicationMonitoringService.TrackPurchase(shoppingCart.ClientCartId,
                Customer.BasicInformation, checkout, orderItemCollection);
        }

        // Marks the user as having an online ecommerce status in analytics after every successful
        // order creation, whichever payment path follows.
        _applicationMonitoringService.TrackUserProperties(new AnalyticsParameters
        {
            { "ecommerce_status", "On line" }
        });

        // Only the first bank-transfer checkout is considered. If it is Unpaid, the web payment
        // modal opens with its transaction message as the URL; otherwise an error is shown. Both
        // branches return before PaymentEndingProcessAsync, so the cart is not cleared on this
        // path.
        var checkoutWithBankTransfer = Checkouts.Where((x) => x.IsBankTransfer).FirstOrDefault();
        if (checkoutWithBankTransfer != null)
        {
            if (checkoutWithBankTransfer.OrderStatus.Equals(OrderStatus.Unpaid))
            {
                await _navigationService.NavigateToModalAsync(ViewNames.WebPaymentNavigatorView,
                    new NavigationParameters
                    {
                        {
                            Constants.PaymentUrl, checkoutWithBankTransfer.PaymentTransactionMessage
                        }
                    }, false);
            }
            else
            {
                await _deviceCommunicatorService.PopupAlertAsync(Title,
                    AppResources.Checkout_BankTransferPaymentErrorMessage);
            }

            return;
        }

        var paymentMessage = response.GetUserMessageWithWildcard();
        await PaymentEndingProcessAsync(paymentMessage, Checkouts);
    }

    private async Task WebPaymentEndingProcessAsync()
    {
        // Runs under ExcecuteFuncAsync, with connection exceptions passed to the shared handler.
        await ExcecuteFuncAsync(async () =>
        {
            var checkoutWithBankTransfer = Checkouts.Where((x) => x.IsBankTransfer).FirstOrDefault();
            if (checkoutWithBankTransfer != null)
            {
                var request = new StoreOrderSummaryRequestDTO { OrderId = checkoutWithBankTransfer.OrderId };
                Response<StoreOrderSummaryResponseDTO> response =
                    await _orderManagerService.GetOrderSummaryAsync(request);
                // An invalid response shows an error. A valid response whose status is not a
                // success shows the server message. Only a successful status reaches the ending
                // process and clears the cart.
                if (!response.IsValidResponse())
                {
                    var errorMessage = response.GetUserMessageWithWildcard(
                        AppResources.Checkout_WebPaymentEndingProcessErrorMessage, Environment.NewLine);

                    await _deviceCommunicatorService.PopupAlertAsync(Title, errorMessage);
                }
                else
                {
                    var userMessage = response.GetUserMessageWithWildcard();

                    if (!response.Data.Payload.Entity.OrderStatusSuccess)
                    {
                        await _deviceCommunicatorService.PopupAlertAsync(Title, userMessage);
                    }
                    else
                    {
                        // Stores the refreshed status on the checkout before all Checkouts are
                        // passed to the ending view.
                        checkoutWithBankTransfer.OrderStatus = response.Data.Payload.Entity.OrderStatus;
                        await PaymentEndingProcessAsync(userMessage, Checkouts);
                    }
                }
            }

            // Reset on every completed run, so the next appearance reloads checkouts. An exception
            // thrown before this line leaves the flag set, and the summary fetch runs again on the
            // next appearance.
            WebPaymentProcessed = false;
        }, ExceptionHandlerHelper.HandleConnectionException);
    }

    /// <summary>
    /// Tracks completion for each checkout's OrderId, clears the cart, shows the message, then
    /// opens the ending view modally with the checkouts as a parameter.
    /// </summary>
    private async Task PaymentEndingProcessAsync(string message, CheckoutInformationUICollection checkouts)
    {
        foreach (var item in checkouts)
        {
            _applicationMonitoringService.TrackOrderCompleted(item.OrderId);
        }

        await _shoppingCartService.ClearAsync();
        await _deviceCommunicatorService.PopupAlertAsync(Title, message);

        await _navigationService.NavigateToModalAsync(ViewNames.PaymentEndingView,
            new NavigationParameters
            {
                {
                    Constants.OrderProcessed, checkouts
                }
            }, false);
    }

    /// <summary>
    /// Races the device lookup against a 2000 ms delay. For example, a lookup taking 3 seconds
    /// yields an empty string while the lookup keeps running unobserved. Reading Result is
    /// non-blocking because WhenAny returned the completed task.
    /// </summary>
    private async Task<string> GetIPAddresses()
    {
        var timeout = 2000; //2 seconds
        var task = DeviceGetIPAddresses();
        var timeoutTask = Task.Delay(timeout);

        var finishedTask = await Task.WhenAny(task, timeoutTask);
        if (finishedTask == task)
        {
            return task.Result;
        }

        return string.Empty;
    }

    private async Task<string> DeviceGetIPAddresses()
    {
        var ipAddresses = await _deviceCommunicatorService.GetIPAddressesAsync();
        // The address list is sent as a JSON string in the cart's ClientIPAddress field.
        return ipAddresses.ToJSON();
    }

    #endregion

    public override void NavigateParameters(INavigationParameters navigationParameters)
    {
        // Only stores the value; the screen is filled in OnViewAppearingAsync.
        _purchaseOrderInformation =
            navigationParameters.GetValue<PurchaseOrderInformationUI>(Constants.PurchaseOrderInformation);
    }

    public override async Task OnViewClosingAsync()
    {
        MessagingCenter.Unsubscribe<WebPaymentNavigatorViewModel>(this, Constants.WebCheckoutProcessed);
    }

    public override async Task OnViewAppearingAsync()
    {
        await base.OnViewAppearingAsync();

        // After returning from the web payment modal, only the summary check runs. The early
        // return keeps the order ids already written onto Checkouts.
        if (WebPaymentProcessed)
        {
            await WebPaymentEndingProcessAsync();
            return;
        }

        SelectedAddress = _purchaseOrderInformation.SelectedAddress;

        // Clearing first keeps repeated appearances from duplicating the checkouts.
        Checkouts.Clear();
        Checkouts.AddRange(_purchaseOrderInformation.Checkouts);
        TotalOrder = _purchaseOrderInformation.TotalFormatted;
    }

    #region Public Properties

    public ICommand ProcessPurchaseOrderCommand { get; }

    /// <summary>
    /// The collection instance never changes; its contents are replaced on appearance and updated
    /// with order data after submission.
    /// </summary>
    public CheckoutInformationUICollection Checkouts { get; } = [];

    public bool OrderProcessing
    {
        get => _orderProcessing;
        set => SetProperty(ref _orderProcessing, value);
    }

    public CustomerAddressInformationDTO SelectedAddress
    {
        get => _selectedAddress;
        set => SetProperty(ref _selectedAddress, value);
    }

    public string TotalOrder
    {
        get => _totalOrder;
        set => SetProperty(ref _totalOrder, value);
    }

    /// <summary>
    /// Set only by the MessagingCenter handler and reset by WebPaymentEndingProcessAsync.
    /// </summary>
    public bool WebPaymentProcessed { get; private set; }
    
    public CustomerActiveInformationDTO Customer { get; set; }

    #endregion

    #region private

    private string _totalOrder;

    #endregion
}
