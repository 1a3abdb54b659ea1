/*
 * Drives the checkout screen for a cart that may hold products from several distributors, with one
 * CheckoutInformationUI per distributor in Checkouts. Each time the view appears it loads order
 * schedulers and acceptance policies together, then sends the stored shopping cart to the store
 * cart group validation service. ProcessStoreCartValidationsResponseAsync builds or updates the
 * checkouts from the calculated result, writes totals and surviving items back to the cart, saves
 * it and fetches coupons. Promo codes in the cart and customer gift bonuses mark checkouts with
 * RefreshCheckout and set _refreshCheckoutInformation, which triggers a second validation pass.
 * ProcessCheckoutAsync runs the checks that must pass before opening the resume view.
 */
using System.Linq.Expressions;
using System.Windows.Input;
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.Mvvm;
using Evmeria.Core.Shared.Enums;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Helpers;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Entity.Enums;
using TalvoDex.Mobile.Mapper;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using Constants = TalvoDex.Mobile.Services.Constants;

// ReSharper disable ArrangeAccessorOwnerBody
// ReSharper disable UnusedMember.Local
// ReSharper disable ReturnTypeCanBeEnumerable.Local

namespace TalvoDex.Mobile.Shared.ViewModels;

/// <summary>
/// Navigation, alerts, the customer cache, monitoring, feature flags and IsUserAuthenticated are
/// not declared here and come from SecureViewModelBase or its own bases.
/// </summary>
internal class CheckoutViewModel : SecureViewModelBase
{
    /// <summary>
    /// Set from the navigation parameters in NavigateParameters. It is the address given to every
    /// new checkout, the source of CustomerGroup for the policies filter and of CustomerAddressId
    /// on the cart. RefreshSelectedAddress updates its contact fields in place.
    /// </summary>
    private TalvoDex.Core.DTO.CustomerAddressInformationDTO _selectedAddress;
    private bool _acceptTerms;
    /// <summary>
    /// Id of the last address for which the update-customer view was opened.
    /// ValidCustomerInformation compares it with the selected address, so the same address with
    /// missing data does not reopen that view on every appearance.
    /// </summary>
    private Guid _customerAddressId;
    /// <summary>
    /// The first scheduler of the loaded list, copied into each checkout when
    /// GetCheckoutInformationUI creates it.
    /// </summary>
    private TalvoDex.Core.DTO.OrderSchedulerDTO _selectedOrderScheduler;
    private bool _isDeletedProductsPopupOpen;
    private bool _payrollDiscountEnable;
    private TalvoDex.Core.DTO.AcceptancePoliciesDTO _acceptancePolicies;
    private bool _acceptPayrollDiscount;
    /// <summary>
    /// Set only after a successful policies response. While it is true and AcceptancePolicies is
    /// not null, GetAcceptancePoliciesAsync skips the request.
    /// </summary>
    private bool _isGetAcceptancePoliciesSuccess;
    private readonly TalvoDex.Core.FrontOffice.Interfaces.IShoppingCartService _shoppingCartService;
    private readonly TalvoDex.Core.FrontOffice.Interfaces.IProductClassificationService _productClassificationService;
    private readonly TalvoDex.Core.FrontOffice.Interfaces.IUimessageByClassificationService _uimessageByClassificationService;
    private readonly TalvoDex.Core.FrontOffice.Interfaces.IUiuserAnswerByValidationMessageService _uiuserAnswerByValidationMessageService;
    private readonly IPaymentMethodsService _paymentMethodsService;
    private readonly TalvoDex.Core.FrontOffice.Interfaces.IAcceptancePoliciesService _acceptancePoliciesService;
    private readonly TalvoDex.Core.FrontOffice.Interfaces.IStoreCartService _storeCartService;
    private readonly TalvoDex.Core.FrontOffice.Interfaces.IOrderSchedulerService _orderSchedulerService;
    private readonly ICustomerGiftBonusService _customerGiftBonusService;
    private readonly ICouponsService _couponsService;
    private readonly TalvoDex.Core.FrontOffice.Interfaces.IUimessageUserService _uimessageUserService;
    private bool _recalculateValuesSuccess;
    private bool _showPreviousButton;
    /// <summary>
    /// Read once when the view model is built. Acceptance policies, payroll discount and
    /// classification messages are only handled when it equals StartupViewEnum.CheckoutView.
    /// </summary>
    private readonly StartupViewEnum StartupView = AppSettingsHelper.StartupViewSetting;
    /// <summary>
    /// False until the first OnViewAppearingAsync reaches its end. Terms, customer data, gift bonus
    /// and promo code checks only run while it is false. Order schedulers also load while it is
    /// false, and again later if the list is null or empty.
    /// </summary>
    private bool _onViewAppearingExecuted;
    /// <summary>
    /// The same list instance is handed to every checkout created by GetCheckoutInformationUI, so
    /// all checkouts share it.
    /// </summary>
    private ObservableList<OrderSchedulerDTO> _orderSchedulers;
    /// <summary>
    /// The store carts from the last calculated validation response. GetAvaliableCouponsAsync sends
    /// them to the coupon service and does nothing while this is null or empty.
    /// </summary>
    private List<StoreCartCalculatedDTO> _storeCartCollection;
    private CheckoutInformationUICollection _checkouts = new CheckoutInformationUICollection();
    /// <summary>
    /// These five flags are written and read only through the setter and getter lambdas passed to
    /// ExcecuteFuncAsync by the matching load method.
    /// </summary>
    private bool _isProcessingOrderSchedulers;
    private bool _isProcessingAcceptancePolicies;
    private bool _isProcessingStoreCartValidations;
    private bool _isProcessingPromoCodeApplied;
    private bool _isProcessingCustomerGiftBonus;
    /// <summary>
    /// Set by the promo code and gift bonus steps when a checkout needs recalculation.
    /// OnViewAppearingAsync then runs StoreCartValidationsAsync a second time and clears the flag.
    /// </summary>
    private bool _refreshCheckoutInformation;
    private UserMessage _updateCustomerDataMessage;
    private bool _updateCustomerData;
    /// <summary>
    /// Set just before opening the update-customer view. On the next appearance,
    /// RefreshSelectedAddress copies the edited contact data back from the cache.
    /// </summary>
    private bool _refreshSelectedAddress;
    private bool _showAcceptTerms;
    /// <summary>
    /// Set by StoreCartValidationsAsync when the cart cannot continue. When true,
    /// OnViewAppearingAsync skips the additional tasks, and DeletePromoCodeAsync skips its success
    /// alert.
    /// </summary>
    private bool _closeCheckoutView;
    /// <summary>
    /// True only when this appearance navigated to the update-customer view, which makes
    /// OnViewAppearingAsync stop before any checkout work.
    /// </summary>
    private bool _updateCustomerInformation = false;
    /// <summary>
    /// Title and message of the "no" answer of a pending classification message.
    /// ProcessCheckoutAsync shows them together when the user refuses.
    /// </summary>
    private string _titleByNo;
    private string _answerByNo;

    /// <summary>
    /// Cart items that the last validation dropped, shown in the deleted-products popup.
    /// MergeShoppingCartItems refills it on every calculated response.
    /// </summary>
    public ObservableList<OrderItemDTO> DeletedProducts { get; set; } = new ObservableList<OrderItemDTO>();

    public ICommand HabeasDataCommand { get; }
    public ICommand TermsConditionsCommand { get; }
    public ICommand CloseModalViewCommand { get; }
    public ICommand NavigateToCouponViewCommand { get; }
    public ICommand AcceptDeletedProductsPopupCommand { get; }
    public ICommand OpenPaymentMethodViewCommand { get; }
    public ICommand OpenPoliciesCommand { get; }
    public ICommand PrivacyPolicyCommand { get; }
    public ICommand DeletePromoCodeCommand { get; }
    public ICommand UpdateCustomerInformationCommand { get; }

    public CheckoutViewModel(
        TalvoDex.Core.FrontOffice.Interfaces.IShoppingCartService shoppingCartService,
        ICustomerCacheService customerCacheService,
        IOrderSchedulerService orderSchedulerService,
        IApplicationMonitoringService applicationMonitoringService,
        ISecurityService securityService,
        TalvoDex.Core.FrontOffice.Interfaces.IProductClassificationService productClassificationService,
        TalvoDex.Core.FrontOffice.Interfaces.IUimessageByClassificationService uimessageByClassificationService,
        TalvoDex.Core.FrontOffice.Interfaces.IUiuserAnswerByValidationMessageService uiuserAnswerByValidationMessageService,
        TalvoDex.Core.FrontOffice.Interfaces.IAcceptancePoliciesService acceptancePoliciesService,
        IPaymentMethodsService paymentMethodsService,
        TalvoDex.Core.FrontOffice.Interfaces.IStoreCartService storeCartService,
        ICustomerGiftBonusService customerGiftBonusService,
        ICouponsService couponsService,
        TalvoDex.Core.FrontOffice.Interfaces.IUimessageUserService uimessageUserService) : base(securityService, applicationMonitoringService, customerCacheService)
    {
        Title = AppResources.Checkout_Title;
        _shoppingCartService = shoppingCartService;
        _productClassificationService = productClassificationService;
        _uimessageByClassificationService = uimessageByClassificationService;
        _uiuserAnswerByValidationMessageService = uiuserAnswerByValidationMessageService;
        _acceptancePoliciesService = acceptancePoliciesService;
        _paymentMethodsService = paymentMethodsService;
        _storeCartService = storeCartService;
        _orderSchedulerService = orderSchedulerService;
        _customerGiftBonusService = customerGiftBonusService;
        _couponsService = couponsService;
        _uimessageUserService = uimessageUserService;

        HabeasDataCommand = new Command(() => Browser.OpenAsync(AppSettingsHelper.HabeasDataUrl));
        TermsConditionsCommand = new Command(() => Browser.OpenAsync(AppSettingsHelper.TermsConditionsUrl));
        // The bound CheckoutInformationUI is passed through as the command parameter, so each
        // distributor card opens its own payment method view.
        OpenPaymentMethodViewCommand = new Command<CheckoutInformationUI>(async checkoutInformation => await OpenPaymentMethodView(checkoutInformation));
        CloseModalViewCommand = new Command(() =>
        {
            ExcecuteFunc(() =>
                {
                    // The close is tracked before the modal is popped, so the analytics event is
                    // sent even though the view goes away.
                    _applicationMonitoringService.TrackCheckout(new AnalyticsParameters { { "closed_view", "CloseCheckout " } }); //Tracking Mobile Center
                    _navigationService.PopModalAsync();
                });
        });
        AcceptDeletedProductsPopupCommand = new Command(async () => await AcceptDeletedProductsPopupAsync());
        OpenPoliciesCommand = new Command(async () => await OpenPoliciesAsync());
        NavigateToCouponViewCommand = new Command<CheckoutInformationUI>(async checkoutInformation => await NavigateToCouponViewAsync(checkoutInformation));
        PrivacyPolicyCommand = new Command(() => Browser.OpenAsync(AppSettingsHelper.PrivacyPolicyUrl));
        // Read once from the cache at construction. ValidateAcceptTerms and GetCustomerGiftBonus
        // use this snapshot, not a fresh cache read.
        Customer = _customerCacheService.Get();
        DeletePromoCodeCommand = new Command<CheckoutInformationUI>(async checkoutInformation => await DeletePromoCodeAsync(checkoutInformation));
        UpdateCustomerInformationCommand = new Command(async () => await NavigateToUpdateCustomerInformationView());
    }
    public override void NavigateParameters(INavigationParameters navigationParameters)
    {
        // StoreCartValidationsAsync, the policies filter and ValidCustomerInformation all read
        // _selectedAddress. The address is expected under Constants.Variables.Address before the
        // view appears.
        _selectedAddress = navigationParameters.GetValue<TalvoDex.Core.DTO.CustomerAddressInformationDTO>(Constants.Variables.Address);
    }

    public TalvoDex.Core.DTO.CustomerActiveInformationDTO Customer { get; set; }

    public bool AcceptTerms
    {
        get => _acceptTerms;
        set => SetProperty(ref _acceptTerms, value);
    }

    public bool IsDeletedProductsPopupOpen
    {
        get => _isDeletedProductsPopupOpen;
        set => SetProperty(ref _isDeletedProductsPopupOpen, value);
    }

    public string TitleByNo
    {
        get => _titleByNo;
        set => SetProperty(ref _titleByNo, value);
    }

    public string AnswerByNo
    {
        get => _answerByNo;
        set => SetProperty(ref _answerByNo, value);
    }

    /// <summary>
    /// True only when a refreshed checkout pays by credit on an address that has credit. While
    /// true, ProcessCheckoutAsync requires AcceptPayrollDiscount.
    /// </summary>
    public bool PayrollDiscountEnable
    {
        get => _payrollDiscountEnable;
        set => SetProperty(ref _payrollDiscountEnable, value);
    }

    public AcceptancePoliciesDTO AcceptancePolicies
    {
        get => _acceptancePolicies;
        set => SetProperty(ref _acceptancePolicies, value);
    }

    public bool AcceptPayrollDiscount
    {
        get => _acceptPayrollDiscount;
        set => SetProperty(ref _acceptPayrollDiscount, value);
    }

    /// <summary>
    /// Set true after a calculated response has been applied to the cart, or after a merge-required
    /// error. It is set false on other validation failures, and ProcessCheckoutAsync refuses to
    /// continue while it is false.
    /// </summary>
    public bool RecalculateValuesSuccess
    {
        get => _recalculateValuesSuccess;
        set => SetProperty(ref _recalculateValuesSuccess, value);
    }

    /// <summary>
    /// Replaced as a whole on the first calculated response. After that, only its existing items
    /// are updated.
    /// </summary>
    public CheckoutInformationUICollection Checkouts
    {
        get => _checkouts;
        set => SetProperty(ref _checkouts, value);
    }

    public bool ShowPreviousButton
    {
        get => _showPreviousButton;
        set => SetProperty(ref _showPreviousButton, value);
    }

    public UserMessage UpdateCustomerDataMessage
    {
        get => _updateCustomerDataMessage;
        set => SetProperty(ref _updateCustomerDataMessage, value);
    }

    /// <summary>
    /// Turned on when an update-customer message was found, so the view can show
    /// UpdateCustomerDataMessage.
    /// </summary>
    public bool UpdateCustomerData
    {
        get => _updateCustomerData;
        set => SetProperty(ref _updateCustomerData, value);
    }

    /// <summary>
    /// Shown only when, on first appearance, the cached customer had no terms and conditions on
    /// record.
    /// </summary>
    public bool ShowAcceptTerms
    {
        get => _showAcceptTerms;
        set => SetProperty(ref _showAcceptTerms, value);
    }

    /// <summary>
    /// Order matters. The base appearance runs first, then the authentication gate, the address
    /// refresh and the customer data check, which may navigate away. Next come the terms, the
    /// payroll state, the schedulers and policies, and the first validation. The promo code and
    /// gift bonus steps follow, and a second validation runs only if they asked for one.
    /// </summary>
    public override async Task OnViewAppearingAsync()
    {
        // Connection exceptions from the base appearance go to
        // ExceptionHandlerHelper.HandleConnectionException.
        await ExcecuteFuncAsync(
            () => base.OnViewAppearingAsync(), ExceptionHandlerHelper.HandleConnectionException);

        // An unauthenticated user only sees the not-authenticated control. The early return leaves
        // _onViewAppearingExecuted false, so the first-time steps still run after login.
        ShowNotAuthenticatedUserControl = !IsUserAuthenticated;
        if (IsUserAuthenticated.Equals(false))
        {
            return;
        }

        RefreshSelectedAddress(); //Se refresca la información de la dirección seleccionada
        // May open the update-customer view and set _updateCustomerInformation. The return below
        // then leaves _onViewAppearingExecuted false, so these checks repeat when the user comes
        // back.
        await ValidCustomerInformation();

        if (_updateCustomerInformation)
        {
            return;
        }

        ValidateAcceptTerms();
        // Runs before validation, so it sees the RefreshCheckout marks left by the payment method
        // or coupon views.
        ValidateChangesCheckoutInformation();

        await ExcecuteFuncAsync(
            async () =>
            {
                // Schedulers must be loaded first because GetCheckoutInformationUI copies
                // _orderSchedulers and _selectedOrderScheduler into new checkouts.
                await ProcessMainTasksAsync();

                // Validation runs on the first load, when Checkouts is still empty and gets built,
                // or when any checkout was marked for refresh while the user was away.
                if (Checkouts.Count == 0 || Checkouts.Any(x => x.RefreshCheckout))
                {
                    await StoreCartValidationsAsync();
                }

                // Returning here leaves only the lambda. _onViewAppearingExecuted is still set
                // below, even though the view is being closed.
                if (_closeCheckoutView)
                {
                    return;
                }

                // Both tasks only mark checkouts. The recalculation they need happens in the
                // second StoreCartValidationsAsync call below.
                await ProcessAdditionalTasksAsync();

                if (_refreshCheckoutInformation)
                {
                    await StoreCartValidationsAsync();
                    _refreshCheckoutInformation = false;
                }
            });
        _onViewAppearingExecuted = true;
    }

    private void ValidateAcceptTerms()
    {
        // Only the first appearance with loaded basic information sets the checkbox. Later
        // appearances keep whatever the user ticked.
        if (_onViewAppearingExecuted.Equals(false) && Customer is { BasicInformation: not null })
        {
            // Any stored TermsAndConditions value counts as accepted. A null value leaves the box
            // unticked and shows it.
            AcceptTerms = Customer.BasicInformation.TermsAndConditions != null;
            ShowAcceptTerms = AcceptTerms.Equals(false);
            
        }
    }

    /// <summary>
    /// Runs only after the update-customer view was opened. The user may have added a mobile number
    /// or email there, which ValidCustomerInformation and the order require.
    /// </summary>
    private void RefreshSelectedAddress()
    {
        if (_refreshSelectedAddress)
        {
            // Matches on Id in the freshly cached address list. If no address matches,
            // _selectedAddress keeps its old contact data.
            var address = _customerCacheService.Get().Addresses.Where(a => a.Id.Equals(_selectedAddress.Id)).FirstOrDefault();
            if (address != null)
            {
                _selectedAddress.MobileNumber = address.MobileNumber;
                _selectedAddress.PhoneNumber = address.PhoneNumber;
                _selectedAddress.Email = address.Email;
            }

            // Cleared even when no address matched, so the copy is attempted once per visit to the
            // update view.
            _refreshSelectedAddress = false;
        }
    }

    /// <summary>
    /// The two loads do not depend on each other, so they run concurrently.
    /// </summary>
    private async Task ProcessMainTasksAsync()
    {
        await Task.WhenAll(
            LoadOrderSchedulersAsync(),
            GetAcceptancePoliciesAsync());
    }

    /// <summary>
    /// Both only set CouponDiscountCode, gift bonus values and RefreshCheckout on existing
    /// checkouts, so they can run concurrently after Checkouts has been built.
    /// </summary>
    private async Task ProcessAdditionalTasksAsync()
    {
        await Task.WhenAll(
            ValidatePromoCodeAppliedAsync(),
            GetCustomerGiftBonus());
    }

    /// <summary>
    /// The payment method view gets the single checkout. Any change it makes is picked up when
    /// ValidateChangesCheckoutInformation and the RefreshCheckout check run on the next appearance.
    /// </summary>
    public async Task OpenPaymentMethodView(CheckoutInformationUI checkoutInformation)
    {
        await ExcecuteFuncAsync(async () =>
        {
            var navigationParameters = new NavigationParameters
            {
                { Constants.Variables.CheckoutInformation, checkoutInformation },
            };

            await _navigationService.NavigateToModalAsync(ViewNames.PaymentMethodsView, navigationParameters);
        });
    }
    
    /// <summary>
    /// The coupon view receives the chosen checkout and the whole Checkouts collection.
    /// </summary>
    public async Task NavigateToCouponViewAsync(CheckoutInformationUI checkoutInformation)
    {
        await ExcecuteFuncAsync(async () =>
        {
            var navigationParameters = new NavigationParameters()
            {
                { Constants.Variables.CheckoutInformation, checkoutInformation },
                { Constants.Variables.Checkouts, Checkouts },
            };
            
            await _navigationService.NavigateToModalAsync(ViewNames.CouponView, navigationParameters);
        }, ExceptionHandlerHelper.HandleConnectionException);
    }

    private async Task OpenPoliciesAsync()
    {
        // Covers a first load that failed or was skipped, and the empty placeholder left by a
        // failed request.
        if (AcceptancePolicies == null || AcceptancePolicies.Id.Equals(Guid.Empty)) //Si las politicas no se cargaron previamente, se consultan de nuevo
        {
            await GetAcceptancePoliciesAsync();
        }

        // If policies still could not be loaded, the message is null and the view opens without
        // text.
        var parameterNavigator = new ParameterNavigator { Title = AppResources.Checkout_Policy_Title, Message = AcceptancePolicies?.AcceptancePoliciesText };

        await ExcecuteFuncAsync(async () =>
        {
            var navigationParameters = new NavigationParameters
            {
                { Constants.Variables.ParameterNavigator, parameterNavigator },
            };

            await _navigationService.NavigateToModalAsync(ViewNames.PoliciesView, navigationParameters);
        });
    }

    /// <summary>
    /// Closes the popup, then checks whether validation left the cart empty. With zero items, the
    /// user is told and the checkout modal is popped, since there is nothing to pay.
    /// </summary>
    private async Task AcceptDeletedProductsPopupAsync()
    {
        await ExcecuteFuncAsync(async () =>
            {
                IsDeletedProductsPopupOpen = false;
                if (((OrderDTO)await _shoppingCartService.GetAsync()).Items.Count.Equals(0))
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_DeletedProducts_EmptyCartMessage);
                    await _navigationService.PopModalAsync();
                }
            });
    }

    /// <summary>
    /// The actual deletion is the local Func, passed as the callback of the OK/Cancel confirmation
    /// alert.
    /// </summary>
    private async Task DeletePromoCodeAsync(CheckoutInformationUI checkoutInformation)
    {
        await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_PromoCodeDeleteValidationMessage, AppResources.AlertButtons_OkButton, AppResources.AlertButtons_CancelButton, Evmeria.Mobile.Core.Enums.AlertType.Info, Func);

        // Clears the coupon on the checkout and removes the matching distributor entry from the
        // stored cart. It then saves and revalidates. RefreshCheckout makes the validation
        // response update this checkout.
        async Task Func()
        {
            await ExcecuteFuncAsync(async () =>
            {
                checkoutInformation.CouponDiscountCode = string.Empty;
                checkoutInformation.CouponDiscountValue = string.Empty;
                checkoutInformation.ShowCouponDiscountValue = false;
                checkoutInformation.RefreshCheckout = true;
                checkoutInformation.CouponDiscount = decimal.Zero;
                checkoutInformation.CouponId = null;
                ShoppingCart shoppingCart = await _shoppingCartService.GetAsync();
                // Coupon entries are matched to checkouts by DistributorReferenceCode. Only the
                // first match is removed.
                DistributorCouponInformationDTO couponDistributorInformationDTO = shoppingCart.CouponDataCollection.Where(c => c.DistributorReferenceCode.Equals(checkoutInformation.DistributorReferenceCode)).FirstOrDefault();
                shoppingCart.CouponDataCollection.Remove(couponDistributorInformationDTO);
                await _shoppingCartService.SaveAsync();
                await StoreCartValidationsAsync();
                // Skipped when validation decided to close the view, because the store cart error
                // alert has already been shown.
                if (_closeCheckoutView.Equals(false))
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_PromoCodeDeletedMessage);
                }
            }, ExceptionHandlerHelper.HandleConnectionException);
        }
    }

    /// <summary>
    /// The list is kept across appearances and reloaded only on the first appearance or while it is
    /// missing or empty.
    /// </summary>
    private Task LoadOrderSchedulersAsync()
    {
        return ExcecuteFuncAsync(
            async () =>
            {
                if (_onViewAppearingExecuted.Equals(false) || _orderSchedulers == null || _orderSchedulers.Count == 0)
                {
                    Response<OrderSchedulerCollectionDTO> response = await _orderSchedulerService.GetAllSchedulerAsync(false).ConfigureAwait(false);
                    // On an error response the previous list and selection stay as they were.
                    if (response.Data.HasErrors.Equals(false))
                    {
                        _orderSchedulers = new ObservableList<OrderSchedulerDTO>();
                        _orderSchedulers.AddRange(response.Data.Payload);
                        // The first scheduler is preselected, or null when the payload is empty.
                        _selectedOrderScheduler = _orderSchedulers.FirstOrDefault();
                    }
                }
            },
            isBusy =>
            {
                _isProcessingOrderSchedulers = isBusy;
            },
            () => _isProcessingOrderSchedulers);
    }

    /// <summary>
    /// Recomputed each appearance, because the payment method may have changed in the modal view.
    /// Leaving credit, or changing to a non-credit address, clears the payroll acceptance and
    /// policies, so GetAcceptancePoliciesAsync fetches them again.
    /// </summary>
    private void ValidateChangesCheckoutInformation()
    {
        if (StartupView.Equals(StartupViewEnum.CheckoutView))
        {
            // Needs one checkout that is marked for refresh, has a selected payment method of type
            // Credit, and uses an address with HasCredit.
            if (Checkouts.Any(x => x.RefreshCheckout && x.SelectedPaymentMethod.IsNotNull() && x.SelectedPaymentMethod.PurchaseAvailablePaymentMethod.PaymentMethodType.Equals(PaymentMethodType.Credit) && x.SelectedAddress.HasCredit))
            {
                PayrollDiscountEnable = true;
            }
            else
            {
                PayrollDiscountEnable = false;
                AcceptPayrollDiscount = false;
                AcceptancePolicies = null;
            }
        }
    }
    /// <summary>
    /// Runs its checks only on the first appearance. It may fetch the update-customer banner when
    /// the feature flag is on. It opens the update-customer view when the selected address lacks an
    /// email or mobile number.
    /// </summary>
    public async Task ValidCustomerInformation()
    {
        // Reset on every call, so a later appearance never inherits an earlier stop.
        _updateCustomerInformation = false;
        if(_onViewAppearingExecuted.Equals(false))
        {
            //Actualización de datos por compras activadas en feature flag
            if (FeaturesFlagService.UpdateCustomerDataModule)
            {                
                // Only loads the banner message. It never blocks the checkout.
                await GetUpdateCustomerInformationMessageAsync();
            }
            //Actualización de datos por luz verde v2 activadas
            if (_selectedAddress == null || _selectedAddress.Id.Equals(Guid.Empty))
            {
                return;
            }

            // A missing email or a missing mobile number is enough to require the update.
            if (_selectedAddress.Email.IsNullOrEmpty() || _selectedAddress.MobileNumber.IsNullOrEmpty())
            {
                // For example, if address A was already sent to the update view,
                // _customerAddressId is A and nothing happens. Selecting address B, also
                // incomplete, opens the view again.
                if(!_customerAddressId.Equals(_selectedAddress.Id))
                {
                    _customerAddressId = _selectedAddress.Id;
                    await NavigateToUpdateCustomerInformationView();
                    _updateCustomerInformation = true;
                }
            }
        }
    }

    /// <summary>
    /// Loads the update-customer banner by key and maps its style to an icon. Sets
    /// UpdateCustomerDataMessage and turns UpdateCustomerData on only when a plain or HTML message
    /// exists.
    /// </summary>
    private Task GetUpdateCustomerInformationMessageAsync()
    {
        return ExcecuteFuncAsync(async () =>
        {
            var result = await _uimessageUserService.GetByKeyAsync(new UimessageUserGetByKeyRequestDTO { UIMessageKey = UIMessageKeyEnum.UpdateCustomerInformation }).ConfigureAwait(false);
            
            if (result.IsValidResponse())
            {
                UimessageUserDTO uiUserMesaggeDto = result.Data.Payload.Entity;
                
                // Neither text is set, so no banner is shown and UpdateCustomerData stays
                // unchanged.
                if (uiUserMesaggeDto.CheckOutViewMessage.IsNullOrEmpty() && uiUserMesaggeDto.CheckOutViewMessageHtml.IsNullOrEmpty())
                {
                    return;
                }
                var msg = new UserMessage() { Message = uiUserMesaggeDto.CheckOutViewMessage ?? string.Empty };
                
                // Style arrives as a string and is compared with the enum member names. Unmatched
                // styles fall to the information icon at the end.
                if (uiUserMesaggeDto.Style.Equals(UIMessageStyleEnum.Warning.ToString()))
                {
                    msg.IconMesssage = ImageSourceHelper.GetImageFromResource("warning.png");
                }
                else if (uiUserMesaggeDto.Style.Equals(UIMessageStyleEnum.Info.ToString()))
                {
                    msg.IconMesssage = ImageSourceHelper.GetImageFromResource("information.png");
                }
                else if (uiUserMesaggeDto.Style.Equals(UIMessageStyleEnum.Error.ToString()))
                {
                    msg.IconMesssage = ImageSourceHelper.GetImageFromResource("error.png");
                }
                else if (uiUserMesaggeDto.Style.Equals(UIMessageStyleEnum.CustomMessage.ToString()))
                {
                    // Custom style prefers the HTML text and a server icon URL. It falls back to
                    // the plain text and the bundled information icon.
                    msg.Message = uiUserMesaggeDto.CheckOutViewMessageHtml.IsNullOrEmpty() ? msg.Message : uiUserMesaggeDto.CheckOutViewMessageHtml;
                    msg.IconMesssage = uiUserMesaggeDto.IconUrl.IsNullOrEmpty() ? ImageSourceHelper.GetImageFromResource("information.png") : uiUserMesaggeDto.IconUrl;
                }
                else
                {
                    msg.IconMesssage = ImageSourceHelper.GetImageFromResource("information.png");
                }
                UpdateCustomerDataMessage = msg;
                UpdateCustomerData = true;
            }
        });
    }

    private Task NavigateToUpdateCustomerInformationView()
    {
            return ExcecuteFuncAsync(async () =>
            {
                // Set before navigating, so the next appearance copies the edited contact data
                // into _selectedAddress.
                _refreshSelectedAddress = true;
                var navigationParameters = new NavigationParameters
                {
                    { Constants.Variables.Address, _selectedAddress },
                };

                await _navigationService.NavigateToModalAsync(ViewNames.UpdateCustomerInformationView, navigationParameters);
            });
        }

    /// <summary>
    /// Fetches the policies for the selected address's customer group, only in the checkout startup
    /// view. The request is skipped after a successful load unless
    /// ValidateChangesCheckoutInformation cleared AcceptancePolicies.
    /// </summary>
    private Task GetAcceptancePoliciesAsync()
    {
        return ExcecuteFuncAsync(async () =>
            {
                if (StartupView.Equals(StartupViewEnum.CheckoutView) && (_isGetAcceptancePoliciesSuccess.Equals(false) || AcceptancePolicies == null))
                {
                    // An empty object is assigned before the request. After a failure it remains,
                    // and OpenPoliciesAsync tests for an Id equal to Guid.Empty before using it.
                    AcceptancePolicies = new AcceptancePoliciesDTO();
                    // The filter is sent as a serialized expression. It reads
                    // _selectedAddress.CustomerGroup, and only non-deleted policies are requested.
                    Expression<Func<AcceptancePoliciesDTO, bool>> expression = x => x.CustomerGroup.Equals(_selectedAddress.CustomerGroup) && x.IsDeleted.Equals(false);
                    Response<AcceptancePoliciesCollectionResponseDTO> acceptancePoliciesResponse = await _acceptancePoliciesService.GetAllAsync(
                        new AcceptancePoliciesRequestDTO { SerializedExpression = expression.ToJSON() }).ConfigureAwait(false);
                    if (acceptancePoliciesResponse.Data.HasErrors.Equals(false) && acceptancePoliciesResponse.Data.Payload != null && acceptancePoliciesResponse.Data.Payload.Successful)
                    {
                        // If the collection is empty, this becomes null while the success flag is
                        // set. The null then makes the next call fetch again.
                        AcceptancePolicies = acceptancePoliciesResponse.Data.Payload.EntityCollection.FirstOrDefault();
                        _isGetAcceptancePoliciesSuccess = true;
                    }
                    else
                    {
                        await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_GetPoliciesError);
                    }
                }
            },
            isBusy =>
            {
                _isProcessingAcceptancePolicies = isBusy;
            },
            () => _isProcessingAcceptancePolicies);
    }

    /// <summary>
    /// On first appearance only, asks for the customer's gift bonus once, using the cached
    /// identification. It copies the bonus to every checkout whose distributor allows bonus gifts.
    /// </summary>
    public async Task GetCustomerGiftBonus()
    {
        await ExcecuteFuncAsync(async () =>
        {
            if (_onViewAppearingExecuted.Equals(false))
            {
                var giftBonusCheckouts = Checkouts.Where(x => x.AllowBonusGift.Equals(true)).ToList();
                if (giftBonusCheckouts != null && giftBonusCheckouts.Count > 0)
                {
                    // One request serves all checkouts. The same value and formatted amount are
                    // written to each allowed checkout.
                    var (giftBonusValue, giftBonusAmount) = await _customerGiftBonusService.GetCustomerGiftBonusValue(Customer?.BasicInformation?.Identification).ConfigureAwait(false);

                    foreach (var checkout in Checkouts)
                    {
                        if (checkout.AllowBonusGift)
                        {
                            checkout.GiftBonusAmount = giftBonusAmount;
                            checkout.GiftBonusValue = giftBonusValue;
                            // A value of 0 hides the amount and leaves RefreshCheckout as it was.
                            // A value of 15000 shows it and marks the checkout for recalculation.
                            checkout.ShowGiftBonusAmount = giftBonusValue > 0;
                            checkout.RefreshCheckout = checkout.RefreshCheckout || giftBonusValue > 0;
                        }
                    }
                    // Requests the second validation pass only when some checkout actually shows a
                    // bonus.
                    if (Checkouts.Any(x => x.ShowGiftBonusAmount.Equals(true)))
                    {
                        _refreshCheckoutInformation = true;
                    }
                }
            }
        }, isBusy =>
        {
            _isProcessingCustomerGiftBonus = isBusy;
        }, () => _isProcessingCustomerGiftBonus,
        ExceptionHandlerHelper.HandleConnectionException);
    }

    /// <summary>
    /// Asks the coupon service which coupons apply to the last calculated store carts for the
    /// customer's address. It spreads applicable and expired coupons across checkouts by
    /// DistributorReferenceCode.
    /// </summary>
    private async Task GetAvaliableCouponsAsync()
    {
        if (_storeCartCollection?.Count > 0)
        {
            var address = await CustomerHelper.GetAddressAsync();
            var requestData = new ApplicableCouponGetAllInCheckoutRequestDTO()
            {
                CustomerAddressId = address.Id,
                StoreCartCollection = _storeCartCollection,
            };

            var couponServiceResponse = await _couponsService.GetAllApplicableInCheckoutViewAsync(requestData).ConfigureAwait(false);
            List<ApplicableCouponDTO> applicableCoupons = couponServiceResponse.ApplicableCoupons;
            List<ExpiredCouponDTO> expiredCoupons = couponServiceResponse.ExpiredCoupons;
            string couponMessage = couponServiceResponse.CouponMessage;
            
            // When at least one coupon applies, only checkouts with a matching distributor are
            // updated. The others keep the coupons and message from an earlier call.
            if (applicableCoupons.Count > 0)
            {
                foreach (var checkout in Checkouts)
                {
                    var coupons = applicableCoupons.Where(c => c.DistributorReferenceCode.Equals(checkout.DistributorReferenceCode));
                    if (coupons != null && coupons.Any())
                    {
                        checkout.AvaliableCoupons = new AvaliableCouponCollection(coupons);
                        checkout.AvaliableCouponsQuantity = checkout.AvaliableCoupons.Count;
                        // A server message is used as a format string with the count as its first
                        // argument. Otherwise the local resource is chosen by count.
                        if (couponMessage.IsNotNullOrEmpty())
                        {
                            checkout.CouponMessage = string.Format(couponMessage, checkout.AvaliableCouponsQuantity);
                        }
                        else
                        {
                            // A count of 1 uses Coupon_Message. A count of 3 uses Coupons_Message.
                            checkout.CouponMessage = checkout.AvaliableCouponsQuantity > 1 ? string.Format(AppResources.Coupons_Message, checkout.AvaliableCouponsQuantity) : string.Format(AppResources.Coupon_Message, checkout.AvaliableCouponsQuantity);
                        }
                    }
                }
            }
            else
            {
                // No coupon applies anywhere, so every checkout is reset and invites the user to
                // type a code.
                foreach (var checkout in Checkouts)
                {
                    checkout.AvaliableCoupons = new AvaliableCouponCollection();
                    checkout.AvaliableCouponsQuantity = 0;
                    checkout.CouponMessage = AppResources.Coupon_WriteCoupon_Message;
                }
            }

            // Same rule as above: with expired coupons present, checkouts without a match keep
            // their earlier expired list.
            if (expiredCoupons.Count > 0)
            {
                foreach (var checkout in Checkouts)
                {
                    var expiredCoupon = expiredCoupons.Where(c => c.DistributorReferenceCode.Equals(checkout.DistributorReferenceCode));
                    if (expiredCoupon != null && expiredCoupon.Any())
                    {
                        checkout.ExpiredCoupons = new ExpiredCouponCollection(expiredCoupon);
                    }
                }
            }
            else
            {
                foreach (var checkout in Checkouts)
                {
                    checkout.ExpiredCoupons = new ExpiredCouponCollection();
                }
            }
        }
    }

    /// <summary>
    /// Checks run in order and stop at the first failure with an alert. The order is a successful
    /// recalculation, the minimum order amount, an address and a payment method. When
    /// processPurchaseOrder is true, it then checks terms, payroll acceptance and classification
    /// messages before opening the resume view. It returns true if every check passed, including
    /// when only the first four ran.
    /// </summary>
    public async Task<bool> ProcessCheckoutAsync(CheckoutInformationUI checkoutInformation, bool processPurchaseOrder)
    {
        // A failed or missing validation means the shown totals may be stale, so nothing
        // continues.
        if (RecalculateValuesSuccess.Equals(false))
        {
            await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_StoreCartValidationsErrorMessage);
            return false;
        }
        // Set when the distributor's minimum order amount is above the net product subtotal.
        if (checkoutInformation.MinimunOrderAmountValidation.Equals(true))
        {
            await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_MinimunOrderAmountMessage);
            return false;
        }
        if (checkoutInformation.SelectedAddress == null)
        {
            // The Warning alert offers OK and Cancel. The callback opens the contact URL so the
            // user can get an address registered.
            await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_SelectAddressMessage, AppResources.AlertButtons_OkButton, AppResources.AlertButtons_CancelButton, Evmeria.Mobile.Core.Enums.AlertType.Warning, () => { Browser.OpenAsync(AppSettingsHelper.ContactUrl); });
            return false;
        }
        if (checkoutInformation.SelectedPaymentMethod == null)
        {
            await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_SelectPaymentMethodMessage);
            return false;
        }
        // With false, only the per-checkout checks above run, and nothing is submitted.
        if (processPurchaseOrder)
        {
            if (AcceptTerms.Equals(false))
            {
                await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_TermsSelectedErrorMessage);
                return false;
            }

            if (PayrollDiscountEnable)
            {
                if (AcceptPayrollDiscount.Equals(false))
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_PoliciesSelectedErrorMessage);
                    return false;
                }
            }

            // True only when every pending classification message was answered yes, or none
            // applied.
            if (await MessagesPendingByUserAnswerAsync()) //Mensajes de no pendientes de la clasificación seleccionada
            {
                await ExcecuteFuncAsync(async () =>
                    {
                        ShoppingCart shoppingCart = await _shoppingCartService.GetAsync();
                        // Carries the selected address, every checkout, the payroll choice, the
                        // policy id and the cart total to the resume view.
                        PurchaseOrderInformationUI purchaseOrderInformation = new PurchaseOrderInformationUI()
                        {
                            SelectedAddress = _selectedAddress,
                            Checkouts = Checkouts,
                            AcceptPayrollDiscount = AcceptPayrollDiscount,
                            AcceptancePoliciesId = AcceptancePolicies?.Id,
                            TotalFormatted = shoppingCart.TotalFormatted,
                        };

                        var navigationParameters = new NavigationParameters
                        {
                            { Constants.Variables.PurchaseOrderInformation, purchaseOrderInformation },
                        };

                        await _navigationService.NavigateToModalAsync(ViewNames.CheckoutResumeView, navigationParameters);
                    },
                    ExceptionHandlerHelper.HandleConnectionException,
                    null);
            }
            else
            {
                // Shows the "no" answer's title and message captured while the messages were
                // asked.
                await _deviceCommunicatorService.PopupAlertAsync(Title, TitleByNo + Environment.NewLine + Environment.NewLine + AnswerByNo);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// In the checkout startup view, finds the departments of the cart's products and the messages
    /// still waiting for this user's answer. It asks each one with a Yes/No alert and returns true
    /// only if all were accepted.
    /// </summary>
    private async Task<bool> MessagesPendingByUserAnswerAsync()
    {
        // Stays false unless a branch below sets it. A failed department or message response
        // therefore counts as not accepted.
        var acceptMessage = false;

        await ExcecuteFuncAsync(async () =>
        {
            // Other startup views skip the classification questions entirely.
            if (!StartupView.Equals(StartupViewEnum.CheckoutView))
            {
                acceptMessage = true;
                return;
            }

            var order = await _shoppingCartService.GetAsync();
            // Every cart item's ProductId is read with .Value, so it must have one.
            List<Guid> productIds = order.Items.Select(x => x.Product.ProductId.Value).ToList();
            var departmentResult = await _productClassificationService.GetDepartmentByProductIdAsync(new DepartmentRequestDTO { ProductIds = productIds });

            if ((departmentResult.Data.Payload != null) && (departmentResult.Data.Payload.Successful) && (departmentResult.Data.Payload.EntityCollection != null))
            {
                List<Guid> departmentIdList = departmentResult.Data.Payload.EntityCollection.Select(w => w.Id).ToList();
                // The user id is the first "|"-separated segment of ClientCartId, parsed as a Guid
                // below.
                var userId = order.ClientCartId.Split("|").GetValue(0);
                var uimessages = await _uimessageByClassificationService.GetUIMessagesPendingByAnswerAsync(new UIMessagesPendingByUserAnswerRequestDTO
                {
                    ClassificationIds = departmentIdList,
                    UserId = Guid.Parse(userId.ToString()),
                });
                if ((uimessages.Data.Payload != null) && (uimessages.Data.Payload.UIMessages != null) && (uimessages.Data.Payload.Successful))
                {
                    List<UIMessageDTO> uimessagesList = uimessages.Data.Payload.UIMessages;
                    string optionYes = string.Empty;
                    string optionNo = string.Empty;
                    Guid messageId = Guid.Empty;
                    Guid classificationID = Guid.Empty;
                    var anyRefused = false;

                    // The Yes/No labels and ids are kept from the previous message when a later
                    // message lacks that option.
                    if (uimessagesList.Count > 0)
                    {
                        foreach (var item in uimessagesList)
                        {
                            var itemAccepted = false;
                            foreach (Core.DTO.UIMessageOptionDTO optionlist in item.Options)
                            {
                                // An option whose text is "no", in any case, supplies the No
                                // button and the refusal texts. Every other option supplies the
                                // Yes button, its id and classification id, with the last such
                                // option winning.
                                if (optionlist.AnswerText.ToLower().Equals("no"))
                                {
                                    // The refusal title and message are read from item.Options[1],
                                    // the second option in the list.
                                    TitleByNo = item.Options[1].MessageTitleByAnswer;
                                    AnswerByNo = item.Options[1].MessageByAnswer;
                                    optionNo = optionlist.AnswerText;
                                }
                                else
                                {
                                    optionYes = optionlist.AnswerText;
                                    messageId = optionlist.Id;
                                    classificationID = optionlist.UimessageByClassificationId;
                                }
                            }

                            // The callback saves the user's yes and marks this message accepted.
                            // The check below reads itemAccepted after the awaited alert returns.
                            await _deviceCommunicatorService.PopupAlertAsync(
                                Title,
                                item.CheckOutValidationMessage.Replace("</br>", Environment.NewLine),
                                optionYes,
                                optionNo,
                                Evmeria.Mobile.Core.Enums.AlertType.Info,
                                async () =>
                                {
                                    await SaveUserAnswerByValidationMessageAsync(new UiuserAnswerByValidationMessageDTO { AnswerText = optionYes, UianswerByValidationMessageId = messageId, UimessageByClassificationId = classificationID });
                                    itemAccepted = true;
                                    acceptMessage = true;
                                });
                            // For example, with two messages answered Yes then No, anyRefused
                            // becomes true and the result is false despite the earlier acceptance.
                            if (!itemAccepted)
                            {
                                anyRefused = true;
                            }
                        }

                        if (anyRefused)
                        {
                            acceptMessage = false;
                        }
                    }
                    else
                    {
                        // No pending messages for these departments counts as accepted.
                        acceptMessage = true;
                    }
                }
            }
        });

        return acceptMessage;
    }

    /// <summary>
    /// Stores a yes answer as a new record, tied to the user id taken from the first "|" segment of
    /// the cart's ClientCartId.
    /// </summary>
    public async Task SaveUserAnswerByValidationMessageAsync(UiuserAnswerByValidationMessageDTO answer)
    {
        var order = await _shoppingCartService.GetAsync();
        var userId = order.ClientCartId.Split("|").GetValue(0);
        await _uiuserAnswerByValidationMessageService.SaveChangesAsync(new UiuserAnswerByValidationMessageSaveChangesRequestDTO
        {
            Entity = new UiuserAnswerByValidationMessageDTO
            {
                AnswerText = answer.AnswerText,
                UianswerByValidationMessageId = answer.UianswerByValidationMessageId,
                UimessageByClassificationId = answer.UimessageByClassificationId,
                UserId = Guid.Parse(userId.ToString()),
                Username = "",
            },
            QueryPersistableAction = QueryPersistableAction.Create,
        });
    }

    /// <summary>
    /// Sends the cart with the current branch office, the address and the checkouts' state to the
    /// store cart group validation service. On success, it applies the calculated result. On
    /// failure, it reacts to the error code and may clear coupons or close the checkout. It always
    /// sets RecalculateValuesSuccess.
    /// </summary>
    private Task StoreCartValidationsAsync()
    {
        return ExcecuteFuncAsync(async () =>
        {
            ShoppingCart shoppingCart = await _shoppingCartService.GetAsync();

            var branchOffice = await CustomerHelper.GetBranchOfficeAsync();
            var customerAddressId = _selectedAddress.Id;

            // The branch office and address are written onto the stored cart before mapping, so
            // the request carries the current selection.
            shoppingCart.BranchOfficeId = branchOffice.Id;
            shoppingCart.CustomerAddressId = customerAddressId;

            var request = new StoreCartGroupValidateRequestDTO();
            // The mapper combines the cart with the checkouts, so coupon codes, payment methods
            // and refresh marks set on them reach the service.
            request.Entity = StoreCartGroupValidationsMapper.MapToGroupStoreCart(shoppingCart, Checkouts, MapToStoreCartEnum.Checkout);

            var storeCartGroupValidationsResponse = await _storeCartService.StoreCartGroupValidationsAsync(request);

            if (storeCartGroupValidationsResponse.Data.HasErrors.Equals(false) && storeCartGroupValidationsResponse.Data.Payload != null)
            {
                // Reset on every usable response, so a close decision from an earlier call is not
                // reused.
                _closeCheckoutView = false;
                
                if (storeCartGroupValidationsResponse.Data.Payload.Successful.Equals(false))
                {
                    if (storeCartGroupValidationsResponse.Data.Payload.ErrorCode.IsNotNullOrEmpty())
                    {
                        // A merge-required error still applies the calculated result. Coupon
                        // errors clear every coupon. A don't-merge error closes the view. Unknown
                        // codes only show the message and block the checkout.
                        switch (storeCartGroupValidationsResponse.Data.Payload.ErrorCode)
                        {
                            case "STORECART_ERROR_REQUIRES_MERGE":
                                await ProcessStoreCartValidationsResponseAsync(shoppingCart, storeCartGroupValidationsResponse.Data.Payload.Entity);
                                break;
                            case "COUPON_ERROR":
                            case "COUPON_ERROR_REMOVE":
                                CleanCouponFromCheckouts();
                                break;
                            case "STORECART_ERROR_DONT_MERGE":
                                _closeCheckoutView = true;
                                break;
                        }
                    }
                    else
                    {
                        // A failure without an error code is treated as unrecoverable, and the
                        // view is closed.
                        _closeCheckoutView = true;
                    }
                    // Builds the alert text from the response's user messages, with the generic
                    // validation error as fallback.
                    string message = storeCartGroupValidationsResponse.GetUserMessageWithWildcard(AppResources.Checkout_StoreCartValidationsErrorMessage, Environment.NewLine);
                    
                    // Merge-required is the only failure that still allows the checkout to
                    // continue.
                    if (storeCartGroupValidationsResponse.Data.Payload.ErrorCode.IsNotNullOrEmpty() && storeCartGroupValidationsResponse.Data.Payload.ErrorCode.Equals("STORECART_ERROR_REQUIRES_MERGE"))
                    {
                        RecalculateValuesSuccess = true; //avanzar con checkout 
                    }
                    else
                    {
                        RecalculateValuesSuccess = false;
                    }

                    await _deviceCommunicatorService.PopupAlertAsync(Title, message);
                    if (_closeCheckoutView)
                    {
                        // Waits half a second after the alert before popping the modal view.
                        await Task.Delay(500);
                        await _navigationService.PopModalAsync();
                    }
                }
                else
                {
                    await ProcessStoreCartValidationsResponseAsync(shoppingCart, storeCartGroupValidationsResponse.Data.Payload.Entity);
                }
            }
            else
            {
                // An error response or an empty payload blocks the checkout and shows the generic
                // error.
                RecalculateValuesSuccess = false;
                await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_StoreCartValidationsErrorMessage);
            }
        },
            isBusy =>
            {
                _isProcessingStoreCartValidations = isBusy;
            },
            () => _isProcessingStoreCartValidations,
            ExceptionHandlerHelper.HandleConnectionException);
    }

    /// <summary>
    /// Clears coupon fields on every checkout, then replaces the stored cart's coupon list with an
    /// empty one and saves it.
    /// </summary>
    private async void CleanCouponFromCheckouts()
    {
        foreach (var checkout in Checkouts)
        {
            checkout.CouponDiscountCode = string.Empty;
            checkout.CouponDiscountValue = string.Empty;
            checkout.ShowCouponDiscountValue = false;
            checkout.CouponDiscount = decimal.Zero;
            checkout.CouponId = null;
        }

        ShoppingCart shoppingCart = await _shoppingCartService.GetAsync();
        shoppingCart.CouponDataCollection = new List<DistributorCouponInformationDTO>();
        await _shoppingCartService.SaveAsync();
    }

    /// <summary>
    /// An empty store cart collection changes nothing, and RecalculateValuesSuccess keeps its
    /// previous value. Otherwise the checkouts, cart totals and items are refreshed, the cart is
    /// saved, success is recorded, and coupons are reloaded.
    /// </summary>
    private async Task ProcessStoreCartValidationsResponseAsync(ShoppingCart shoppingCart, StoreCartGroupCalculatedDTO storeCartGroupCalculated)
    {
        if (storeCartGroupCalculated.StoreCartCollection.Count > 0)
        {
            _storeCartCollection = storeCartGroupCalculated.StoreCartCollection;
            if (Checkouts.Count > 0)
            {
                // Only checkouts marked for refresh are updated. Each one is matched to its store
                // cart by DistributorReferenceCode, and checkouts with no match are left
                // unchanged.
                var checkoutsRefreshed = Checkouts.Where(x => x.RefreshCheckout).ToList();
                foreach (var checkout in checkoutsRefreshed)
                {
                    var storeCartCalculated = storeCartGroupCalculated.StoreCartCollection.Where(x => x.DistributorInformation.DistributorReferenceCode.Equals(checkout.DistributorReferenceCode)).FirstOrDefault();
                    if (storeCartCalculated != null)
                    {
                        UpdateCheckoutInformationUI(checkout, storeCartCalculated);
                    }
                }
            }
            else
            {
                // First load: one checkout per calculated store cart, in the service's order.
                List<CheckoutInformationUI> checkouts = new List<CheckoutInformationUI>();
                foreach (var storeCartCalculated in storeCartGroupCalculated.StoreCartCollection)
                {
                    CheckoutInformationUI checkout = GetCheckoutInformationUI(storeCartCalculated);
                    checkouts.Add(checkout);
                }
                var checkoutInformationUICollection = new CheckoutInformationUICollection();
                foreach (var item in checkouts)
                {
                    checkoutInformationUICollection.Add(item);
                }

                // Assigning a new collection through the property raises its change notification.
                // Adding to the old one would not replace the bound collection.
                Checkouts = checkoutInformationUICollection;
                // Payment methods need TotalOrderValue and the address, which the new checkouts
                // now have.
                await SetDefaultPaymentMethodAsync(Checkouts);
            }

            // Totals and items are written before saving, so the stored cart matches the
            // calculation.
            SetShoppingCartTotalValues(shoppingCart, storeCartGroupCalculated.Totals);
            MergeShoppingCartItems(shoppingCart, storeCartGroupCalculated.ItemCollection);
            await _shoppingCartService.SaveAsync();
            RecalculateValuesSuccess = true;

            // Runs last, because it uses the _storeCartCollection set above.
            await GetAvaliableCouponsAsync();
        }
    }

    private CheckoutInformationUI GetCheckoutInformationUI(StoreCartCalculatedDTO storeCartCalculated)
    {
        // Builds a new checkout from one calculated store cart with a fresh InternalId. For
        // example, a MinimumOrderAmount of 50000 against a net subtotal of 42000 sets
        // MinimunOrderAmountValidation and adds the minimum order message. Show flags are true
        // only for amounts above zero. The schedulers, selected scheduler and address come from
        // this view model.
        var checkoutInformationUI = new CheckoutInformationUI
        {
            InternalId = Guid.NewGuid(),
            DistributorReferenceCode = storeCartCalculated.DistributorInformation.DistributorReferenceCode,
            Title = storeCartCalculated.DistributorInformation.Title,
            ImageUrl = storeCartCalculated.DistributorInformation.LogoFullUrl,
            AllowCoupon = storeCartCalculated.DistributorInformation.AllowCoupon,
            AllowPositiveBalance = storeCartCalculated.DistributorInformation.AllowPositiveBalance,
            AllowBonusGift = storeCartCalculated.DistributorInformation.AllowBonusGift,
            AllowDispatchScheduler = storeCartCalculated.DistributorInformation.AllowDispatchScheduler,
            MinimunOrderAmountValidation = storeCartCalculated.MinimumOrderAmount > storeCartCalculated.SubTotals.SubtotalNetByProducts,
            UserMessages = ProcessUIMessagesUser(storeCartCalculated.MinimumOrderAmount > storeCartCalculated.SubTotals.SubtotalNetByProducts, storeCartCalculated),
            SelectedAddress = _selectedAddress,
            OrderSchedulers = _orderSchedulers,
            SelectedOrderScheduler = _selectedOrderScheduler,
            SubTotalOrder = storeCartCalculated.SubTotals.SubtotalGrossByProductsFormatted,
            PositiveBalanceValue = storeCartCalculated.PositiveBalanceAmount,
            PositiveBalance = storeCartCalculated.PositiveBalanceAmountFormatted,
            ShowPositiveBalance = storeCartCalculated.PositiveBalanceAmount > decimal.Zero,
            DeliveryPrice = storeCartCalculated.SubTotals.DeliveryCostFormatted,
            MarkingValue = storeCartCalculated.SubTotals.SubtotalMarkingValueByProductsFormatted,
            ShowMarkingValue = storeCartCalculated.SubTotals.SubtotalMarkingValueByProducts > decimal.Zero,
            TotalPromotionDiscount = storeCartCalculated.SubTotals.SubtotalSupplierDiscountsFormatted,
            ShowTotalPromotionDiscount = storeCartCalculated.SubTotals.SubtotalSupplierDiscounts > decimal.Zero,
            EarlyPaymentAmount = storeCartCalculated.SubTotals.SubtotalEarlyPaymentByProductFormatted,
            ShowEarlyPaymentAmount = storeCartCalculated.SubTotals.SubtotalEarlyPaymentByProduct > decimal.Zero,
            CouponDiscountValue = storeCartCalculated.SubTotals.SubtotalCouponsFormatted,
            ShowCouponDiscountValue = storeCartCalculated.SubTotals.SubtotalCoupons > decimal.Zero,
            TotalOrder = storeCartCalculated.SubTotals.TotalOrderFormatted,
            TotalOrderValue = storeCartCalculated.SubTotals.TotalOrder,
            SavingsShoppingClubAmount = storeCartCalculated.SubTotals.UnitDiscountShoppingClubTotalFormatted,
            ShowSavingsShoppingClubAmount = storeCartCalculated.SubTotals.UnitDiscountShoppingClubTotal > decimal.Zero,
            TotalDiscount = storeCartCalculated.SubTotals.SubtotalProductDiscountsFormatted,
            ShowTotalDiscount = storeCartCalculated.SubTotals.SubtotalProductDiscounts > decimal.Zero,
            DeliveryMessage = storeCartCalculated.DistributorInformation.DeliveryMessage,
            SuccessUrl = AppSettingsHelper.PaymentResponseUrl,
            FailureUrl = AppSettingsHelper.PaymentResponseUrl,
            StoreItemCartCollection = storeCartCalculated.StoreItemCartCollection,
            DeliveryPriceValue = storeCartCalculated.SubTotals.DeliveryCost,
            SubTotalValue = storeCartCalculated.SubTotals.SubtotalGrossByProducts,
            TotalDiscountValue = storeCartCalculated.SubTotals.SubtotalProductDiscounts,
            CouponDiscount = storeCartCalculated.SubTotals.SubtotalCoupons,
            MarkingCost = storeCartCalculated.SubTotals.SubtotalMarkingValueByProducts,
            TotalProductsPrice = storeCartCalculated.SubTotals.SubtotalProductsDueToPrices,
            TotalProductsPriceFormatted = storeCartCalculated.SubTotals.SubtotalProductsDueToPricesFormatted,
        };
        return checkoutInformationUI;
    }

    /// <summary>
    /// Refreshes amounts, flags and messages from the calculated store cart. It keeps the identity,
    /// title, image, address, schedulers and payment method the user already has.
    /// </summary>
    private void UpdateCheckoutInformationUI(CheckoutInformationUI checkoutInformationUI, StoreCartCalculatedDTO storeCartCalculated)
    {
        checkoutInformationUI.AllowCoupon = storeCartCalculated.DistributorInformation.AllowCoupon;
        checkoutInformationUI.AllowPositiveBalance = storeCartCalculated.DistributorInformation.AllowPositiveBalance;
        checkoutInformationUI.AllowBonusGift = storeCartCalculated.DistributorInformation.AllowBonusGift;
        checkoutInformationUI.AllowDispatchScheduler = storeCartCalculated.DistributorInformation.AllowDispatchScheduler;
        checkoutInformationUI.MinimunOrderAmountValidation = storeCartCalculated.MinimumOrderAmount > storeCartCalculated.SubTotals.SubtotalNetByProducts;
        checkoutInformationUI.UserMessages = ProcessUIMessagesUser(checkoutInformationUI.MinimunOrderAmountValidation, storeCartCalculated);
        checkoutInformationUI.SubTotalOrder = storeCartCalculated.SubTotals.SubtotalGrossByProductsFormatted;
        checkoutInformationUI.PositiveBalanceValue = storeCartCalculated.PositiveBalanceAmount;
        checkoutInformationUI.PositiveBalance = storeCartCalculated.PositiveBalanceAmountFormatted;
        checkoutInformationUI.ShowPositiveBalance = storeCartCalculated.PositiveBalanceAmount > decimal.Zero;
        checkoutInformationUI.DeliveryPrice = storeCartCalculated.SubTotals.DeliveryCostFormatted;
        checkoutInformationUI.MarkingValue = storeCartCalculated.SubTotals.SubtotalMarkingValueByProductsFormatted;
        checkoutInformationUI.ShowMarkingValue = storeCartCalculated.SubTotals.SubtotalMarkingValueByProducts > decimal.Zero;
        checkoutInformationUI.TotalPromotionDiscount = storeCartCalculated.SubTotals.SubtotalSupplierDiscountsFormatted;
        checkoutInformationUI.ShowTotalPromotionDiscount = storeCartCalculated.SubTotals.SubtotalSupplierDiscounts > decimal.Zero;
        checkoutInformationUI.EarlyPaymentAmount = storeCartCalculated.SubTotals.SubtotalEarlyPaymentByProductFormatted;
        checkoutInformationUI.ShowEarlyPaymentAmount = storeCartCalculated.SubTotals.SubtotalEarlyPaymentByProduct > decimal.Zero;
        checkoutInformationUI.CouponDiscountValue = storeCartCalculated.SubTotals.SubtotalCouponsFormatted;
        checkoutInformationUI.ShowCouponDiscountValue = storeCartCalculated.SubTotals.SubtotalCoupons > decimal.Zero;
        checkoutInformationUI.TotalOrder = storeCartCalculated.SubTotals.TotalOrderFormatted;
        checkoutInformationUI.TotalOrderValue = storeCartCalculated.SubTotals.TotalOrder;
        checkoutInformationUI.SavingsShoppingClubAmount = storeCartCalculated.SubTotals.UnitDiscountShoppingClubTotalFormatted;
        checkoutInformationUI.ShowSavingsShoppingClubAmount = storeCartCalculated.SubTotals.UnitDiscountShoppingClubTotal > decimal.Zero;
        checkoutInformationUI.TotalDiscount = storeCartCalculated.SubTotals.SubtotalProductDiscountsFormatted;
        checkoutInformationUI.ShowTotalDiscount = storeCartCalculated.SubTotals.SubtotalProductDiscounts > decimal.Zero;
        checkoutInformationUI.DeliveryMessage = storeCartCalculated.DistributorInformation.DeliveryMessage;
        checkoutInformationUI.StoreItemCartCollection = storeCartCalculated.StoreItemCartCollection;
        checkoutInformationUI.DeliveryPriceValue = storeCartCalculated.SubTotals.DeliveryCost;
        checkoutInformationUI.SubTotalValue = storeCartCalculated.SubTotals.SubtotalGrossByProducts;
        checkoutInformationUI.TotalDiscountValue = storeCartCalculated.SubTotals.SubtotalProductDiscounts;
        checkoutInformationUI.CouponDiscount = storeCartCalculated.SubTotals.SubtotalCoupons;
        checkoutInformationUI.MarkingCost = storeCartCalculated.SubTotals.SubtotalMarkingValueByProducts;
        checkoutInformationUI.TotalProductsPrice = storeCartCalculated.SubTotals.SubtotalProductsDueToPrices;
        checkoutInformationUI.TotalProductsPriceFormatted = storeCartCalculated.SubTotals.SubtotalProductsDueToPricesFormatted;
        // Clearing the mark stops the next appearance from revalidating because of this checkout.
        checkoutInformationUI.RefreshCheckout = false;

        // When the distributor no longer allows a feature, its values are wiped even if the
        // service returned some. The same applies to positive balance and gift bonus below.
        if (checkoutInformationUI.AllowCoupon.Equals(false))
        {
            checkoutInformationUI.CouponDiscountCode = string.Empty;
            checkoutInformationUI.CouponDiscountValue = string.Empty;
            checkoutInformationUI.ShowCouponDiscountValue = false;
            checkoutInformationUI.CouponDiscount = decimal.Zero;
            checkoutInformationUI.CouponId = null;
        }
        if (checkoutInformationUI.AllowPositiveBalance.Equals(false))
        {
            checkoutInformationUI.PositiveBalance = string.Empty;
            checkoutInformationUI.PositiveBalanceValue = decimal.Zero;
            checkoutInformationUI.ShowPositiveBalance = false;
        }

        if (checkoutInformationUI.AllowBonusGift.Equals(false))
        {
            checkoutInformationUI.GiftBonusAmount = string.Empty;
            checkoutInformationUI.GiftBonusValue = decimal.Zero;
            checkoutInformationUI.ShowGiftBonusAmount = false;
        }
    }

    /// <summary>
    /// Turns the store cart's UI messages into display messages with icons. It puts the minimum
    /// order notice first when the subtotal is too low.
    /// </summary>
    private UserMessagesCollection ProcessUIMessagesUser(bool minimunOrderAmountValidation, StoreCartCalculatedDTO storeCartCalculated)
    {
        UserMessage minimumUserMessage = new UserMessage();

        if (minimunOrderAmountValidation)
        {
            // The text is the resource label followed by ": " and the formatted minimum amount.
            minimumUserMessage.Message = AppResources.Checkout_MinimumOrderMessage + ": " + storeCartCalculated.MinimumOrderAmountFormatted;
            minimumUserMessage.IconMesssage = ImageSourceHelper.GetImageFromResource("information.png");
        }
        List<StoreCartUiUserMessageDTO> uImessageListToShow = storeCartCalculated.UIMessageUserCollection;
        List<UserMessage> userMessagesList = new List<UserMessage>();
        foreach (var msg in uImessageListToShow)
        {
            var message = new UserMessage() { Message = msg.CheckOutViewMessage ?? string.Empty };
            // Same style mapping as the update-customer banner, but on the enum value instead of
            // its name.
            switch (msg.UIMessageStyle)
            {
                case UIMessageStyleEnum.Warning:
                    message.IconMesssage = ImageSourceHelper.GetImageFromResource("warning.png");
                    break;
                case UIMessageStyleEnum.Info:
                    message.IconMesssage = ImageSourceHelper.GetImageFromResource("information.png");
                    break;
                case UIMessageStyleEnum.Error:
                    message.IconMesssage = ImageSourceHelper.GetImageFromResource("error.png");
                    break;
                case UIMessageStyleEnum.CustomMessage:
                    message.Message = msg.CheckOutViewMessageHtml.IsNullOrEmpty() ? message.Message : msg.CheckOutViewMessageHtml;
                    message.IconMesssage = msg.IconUrl.IsNullOrEmpty() ? ImageSourceHelper.GetImageFromResource("information.png") : msg.IconUrl;
                    break;
                default:
                    message.IconMesssage = ImageSourceHelper.GetImageFromResource("information.png");
                    break;
            }
            userMessagesList.Add(message);
        }
        List<UserMessage> messageList = new List<UserMessage>();
        messageList.AddRange(userMessagesList);

        UserMessagesCollection messagesCollection = new UserMessagesCollection();

        // The minimum message is only added when its text was set, that is when the subtotal is
        // below the minimum.
        if (minimumUserMessage.Message.IsNotNullOrEmpty())
        {
            messagesCollection.Add(minimumUserMessage);
        }

        if (messageList.Any())
        {
            messagesCollection.AddRange(messageList);
        }

        return messagesCollection;
    }

    /// <summary>
    /// Asks for each checkout's payment methods by address, distributor and total. When exactly one
    /// is available it is preselected and locked. With none or several, the user must choose.
    /// </summary>
    private async Task SetDefaultPaymentMethodAsync(CheckoutInformationUICollection checkouts)
    {
        foreach (var item in checkouts)
        {
            List<PaymentMethod> paymentMethods = await _paymentMethodsService.GetPaymentMethodsAsync(
                item.SelectedAddress.Id,
                item.DistributorReferenceCode,
                item.TotalOrderValue);
            if (paymentMethods != null && paymentMethods.Count == 1)
            {
                PaymentMethod paymentMethod = paymentMethods.First();
                SetPaymentMethodInCheckoutInformation(item, paymentMethod, true);
            }
        }
    }

    /// <summary>
    /// Nothing happens if either argument is null or the credit quota is too low. Otherwise it sets
    /// the label, the method and whether the user may change it.
    /// </summary>
    private void SetPaymentMethodInCheckoutInformation(CheckoutInformationUI checkoutInformation, PaymentMethod paymentMethod, bool disableChangePaymentMethod)
    {
        if ((checkoutInformation == null) || (paymentMethod == null))
        {
            return;
        }

        if (ValidateQuota(checkoutInformation, paymentMethod).Equals(false))
        {
            return;
        }

        // Credit methods show their name followed by the available-value label and the formatted
        // available amount. Other methods show the name only.
        checkoutInformation.PaymentMethodToShow = paymentMethod.PurchaseAvailablePaymentMethod.PaymentMethodType.Equals(PaymentMethodType.Credit)
            ? $"{paymentMethod.PurchaseAvailablePaymentMethod.Name} - {AppResources.Checkout_PaymentMethods_Available_Label} {paymentMethod.PurchaseAvailablePaymentMethod.AvailableValueFormatted}"
            : paymentMethod.PurchaseAvailablePaymentMethod.Name;
        checkoutInformation.SelectedPaymentMethod = paymentMethod;
        checkoutInformation.DisableChangePaymentMethod = disableChangePaymentMethod;
    }

    /// <summary>
    /// Only credit methods are checked. For example, 100000 available against a 120000 order shows
    /// the no-quota alert and returns false, while 150000 returns true.
    /// </summary>
    private bool ValidateQuota(CheckoutInformationUI checkoutInformation, PaymentMethod selectedPaymentMethod)
    {
        if (selectedPaymentMethod.PurchaseAvailablePaymentMethod.PaymentMethodType.Equals(PaymentMethodType.Credit) && selectedPaymentMethod.PurchaseAvailablePaymentMethod.AvailableValue < checkoutInformation.TotalOrderValue)
        {
            _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_PaymentMethods_Available_NoAvailableQuotaMessage);
            return false;
        }

        return true;
    }

    /// <summary>
    /// On first appearance, copies coupon codes already stored in the cart onto checkouts of the
    /// same distributor that allow coupons. It marks them for recalculation.
    /// </summary>
    private Task ValidatePromoCodeAppliedAsync()
    {
        return ExcecuteFuncAsync(async () =>
            {
                if (_onViewAppearingExecuted.Equals(false) && Checkouts.Any()) // Valida que se haya aplicado un cupon para asociarlo al checkout
                {
                    var couponData = (await _shoppingCartService.GetAsync()).CouponDataCollection;
                    if (couponData.Count > 0)
                    {
                        // Distributors that do not allow coupons never get a code, even if the
                        // cart holds one for them.
                        var checkouts = Checkouts.Where(x => x.AllowCoupon).ToList();

                        foreach (var checkout in checkouts)
                        {
                            var couponDistributor = couponData.Where(x => x.DistributorReferenceCode.Equals(checkout.DistributorReferenceCode)).FirstOrDefault();
                            if (couponDistributor != null)
                            {
                                checkout.CouponDiscountCode = couponDistributor.CouponDiscountCode;
                                checkout.RefreshCheckout = true;
                            }
                        }
                        
                        // Asks for the second validation pass when any checkout holds a code.
                        if(Checkouts.Any(x => x.CouponDiscountCode.IsNotNullOrEmpty()))
                        {
                            _refreshCheckoutInformation = true;
                        }
                    }
                }
            },
            isBusy =>
            {
                _isProcessingPromoCodeApplied = isBusy;
            },
            () => _isProcessingPromoCodeApplied);
    }

    /// <summary>
    /// Copies the group totals from the calculation onto the stored cart. The caller saves it
    /// afterwards.
    /// </summary>
    private void SetShoppingCartTotalValues(ShoppingCart shoppingCart, OrderSubtotalsDTO orderSubtotals)
    {
        shoppingCart.TotalProductsPrice = orderSubtotals.SubtotalProductsDueToPrices;
        shoppingCart.TotalProductsPriceFormatted = orderSubtotals.SubtotalProductsDueToPricesFormatted;
        shoppingCart.SubTotal = orderSubtotals.SubtotalGrossByProducts;
        shoppingCart.SubTotalFormatted = orderSubtotals.SubtotalGrossByProductsFormatted;
        shoppingCart.Total = orderSubtotals.TotalOrder;
        shoppingCart.TotalFormatted = orderSubtotals.TotalOrderFormatted;
        shoppingCart.TotalDiscount = orderSubtotals.SubtotalProductDiscounts;
        shoppingCart.TotalDiscountFormatted = orderSubtotals.SubtotalProductDiscountsFormatted;
        shoppingCart.EarlyPaymentTotalAmount = orderSubtotals.SubtotalEarlyPaymentByProduct;
    }

    /// <summary>
    /// Drops cart items whose InternalId is missing from the calculated items and lists them in
    /// DeletedProducts with the popup open. The helper then merges the remaining items.
    /// </summary>
    private void MergeShoppingCartItems(ShoppingCart shoppingCart, List<StoreItemCartCalculatedDTO> storeItemCartCalculatedList)
    {
        var listToDelete = shoppingCart.Items.Where(item => storeItemCartCalculatedList.Any(storeItem => storeItem.InternalId.Equals(item.InternalId)) == false);
        // Cleared each time, so the popup only lists items dropped by this response.
        DeletedProducts.Clear();
        if (listToDelete != null && listToDelete.Any())
        {
            // listToDelete is a deferred query over shoppingCart.Items. It is copied here, before
            // RemoveAll below, because after the removal it would yield nothing.
            DeletedProducts.AddRange(listToDelete);
            IsDeletedProductsPopupOpen = true;
        }
        else
        {
            IsDeletedProductsPopupOpen = false;
        }

        shoppingCart.Items.RemoveAll(item => storeItemCartCalculatedList.Any(storeItem => storeItem.InternalId.Equals(item.InternalId)) == false);
        ShoppingCartHelper.MergeShoppingCartItems(shoppingCart, storeItemCartCalculatedList);
    }
}
