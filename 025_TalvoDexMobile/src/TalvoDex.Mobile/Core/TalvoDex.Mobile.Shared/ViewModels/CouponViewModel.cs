/*
 * Shows the available and expired coupons for a checkout and applies either a listed coupon or a
 * typed promo code to the stored shopping cart. Navigation parameters supply either a coupons
 * response, which makes the screen read-only, or checkout information, which allows coupons to be
 * applied. On appearing, the matching lists are copied into the bound collections and every entry
 * is unselected. Applying a coupon builds a group store cart request from the saved order and the
 * checkouts. On success it records the code on the order, saves the cart, flags the checkout for
 * refresh and closes the modal. Selecting a listed coupon and typing a code each clear the other.
 */
using System.Windows.Input;
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Mapper;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using Variables = TalvoDex.Mobile.Services.Constants.Variables;

namespace TalvoDex.Mobile.Shared.ViewModels;

internal class CouponViewModel : MobileViewModelBase
{
    #region Private Fields

    private string _couponDiscountCode;
    /// <summary>
    /// Backs CouponsEmpty, which describes whichever tab is currently shown, not only the available
    /// coupons.
    /// </summary>
    private bool _avaliableCouponsEmpty;
    /// <summary>
    /// After a clear this holds a new empty DTO rather than null, which is why checks also test its
    /// CouponCode.
    /// </summary>
    private ApplicableCouponDTO _selectedAvaliableCoupon;
    /// <summary>
    /// The checkout whose coupon code, coupon id and refresh flag this screen writes.
    /// </summary>
    private CheckoutInformationUI _checkoutInformation;
    private CheckoutInformationUICollection _checkouts;
    /// <summary>
    /// When present it takes precedence over _checkoutInformation as the coupon source and makes
    /// the screen read-only.
    /// </summary>
    private CouponsServiceResponse _couponsResponse;
    private bool _isReadOnly;
    private bool _showAvaliableCoupons;
    private bool _showExpiredCoupons;
    private string _couponsEmptyMessage;
    private readonly IShoppingCartService _shoppingCartService;
    private readonly IStoreCartService _storeCartService;
    private readonly IApplicationMonitoringService _applicationMonitoringService;

    #endregion

    #region Commands

    public ICommand ApplyPromoCodeCommand { get; }
    public ICommand SetAvaliableCouponCommand { get; }

    public ICommand TermsAndConditionsCommand { get; }

    public ICommand AvaliableCouponsOptionButtonCommand { get; }

    public ICommand ExpiredCouponsOptionButtonCommand { get; }

    public ICommand TermsAndConditionsExpiredCommand { get; }

    #endregion

    #region Constructor

    public CouponViewModel(
        IShoppingCartService shoppingCartService,
        IStoreCartService storeCartService,
        IApplicationMonitoringService applicationMonitoringService)
    {
        _shoppingCartService = shoppingCartService;
        _storeCartService = storeCartService;
        _applicationMonitoringService = applicationMonitoringService;

        Title = AppResources.Coupon_Title;

        ApplyPromoCodeCommand = new Command(async () => await ApplyPromoCodeAsync());
        SetAvaliableCouponCommand = new Command<ApplicableCouponDTO>(SetAvaliableCoupon);
        TermsAndConditionsCommand = new Command<ApplicableCouponDTO>(async (applicableCoupon) => await TermsAndConditionsAsync(applicableCoupon));
        TermsAndConditionsExpiredCommand = new Command<ExpiredCouponDTO>(async (expiredCoupon) => await TermsAndConditionsAsync(expiredCoupon));
        AvaliableCouponsOptionButtonCommand = new Command(AvaliableCouponsOption);
        ExpiredCouponsOptionButtonCommand = new Command(ExpiredCouponsOption);
    }

    #endregion

    #region Overrides

    public override void NavigateParameters(INavigationParameters navigationParameters)
    {
        _checkoutInformation = navigationParameters.GetValue<CheckoutInformationUI>(Variables.CheckoutInformation);
        _checkouts = navigationParameters.GetValue<CheckoutInformationUICollection>(Variables.Checkouts);
        _couponsResponse = navigationParameters.GetValue<CouponsServiceResponse>(Variables.CouponsResponse);
    }

    public override async Task OnViewAppearingAsync()
    {
        await ExcecuteFuncAsync(async () =>
        {
            // The base call runs inside the handler, so its failures also reach the connection
            // exception handler.
            await base.OnViewAppearingAsync();
            SetCouponsCollection();
            // The screen opens on the available tab, so the empty state is taken from the
            // available list.
            CouponsEmpty = !AvaliableCoupons.Any();
            CouponsEmptyMessage = AppResources.Coupon_EmptyListMessageText;
            ShowAvaliableCoupons = true;
        }, ExceptionHandlerHelper.HandleConnectionException);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Rebuilds both lists from the coupons response if present, otherwise from the checkout; with
    /// neither, both stay empty and IsReadOnly keeps its previous value.
    /// </summary>
    private void SetCouponsCollection()
    {
        AvaliableCoupons.Clear();
        ExpiredCoupons.Clear();

        if (_couponsResponse != null)
        {
            AvaliableCoupons.AddRange(_couponsResponse.ApplicableCoupons);
            ExpiredCoupons.AddRange(_couponsResponse.ExpiredCoupons);
            IsReadOnly = true;
        }
        else if (_checkoutInformation != null)
        {
            AvaliableCoupons.AddRange(_checkoutInformation.AvaliableCoupons);
            ExpiredCoupons.AddRange(_checkoutInformation.ExpiredCoupons);
            IsReadOnly = false;
        }

        // Every coupon is shown unselected after each rebuild.
        foreach (var avaliableCoupon in AvaliableCoupons)
            avaliableCoupon.IsSelected = false;

        foreach (var expiredCoupon in ExpiredCoupons)
            expiredCoupon.IsSelected = false;
    }

    public async Task ApplyPromoCodeAsync()
    {
        await ExcecuteFuncAsync(async () =>
        {
            // Checks run in order: read-only mode does nothing; a blank typed code with no
            // selected coupon code shows a validation alert; a checkout that already shows a
            // coupon discount gets an already-applied alert. Only after these is the service
            // called.
            if (IsReadOnly)
                return;

            if (CouponDiscountCode.IsNullOrWhiteSpace() && (_selectedAvaliableCoupon is null || _selectedAvaliableCoupon.CouponCode.IsNullOrWhiteSpace()))
            {
                await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_PromoCodeValidationMessage);
                return;
            }

            if (_checkoutInformation.ShowCouponDiscountValue)
            {
                await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_PromoCodeAppliedMessage);
                return;
            }

            var branchoffice = await CustomerHelper.GetBranchOfficeAsync();

            var order = await _shoppingCartService.GetAsync();
            order.BranchOfficeId = branchoffice.Id;
            // A typed code wins over a selection. For example, a blank field with a listed coupon
            // selected sends that coupon's code. The value is stored before the request is mapped
            // and is cleared again below if the service rejects it.
            _checkoutInformation.CouponDiscountCode = CouponDiscountCode.IsNotNullOrWhiteSpace()
                                                    ? CouponDiscountCode
                                                    : _selectedAvaliableCoupon.CouponCode;

            var request = new StoreCartGroupCalculatedRequestDTO
            {
                Entity = StoreCartGroupValidationsMapper.MapToGroupStoreCart(order, _checkouts, Core.Shared.Enums.MapToStoreCartEnum.Validate, true)
            };

            var response = await _storeCartService.GroupApplyCouponAsync(request);

            // On success the code is tracked and the service message is shown. The code is then
            // added to the order with the checkout's distributor reference and the cart is saved.
            // RefreshCheckout is set before the modal closes.
            if (response.IsValidResponse())
            {
                _applicationMonitoringService.TrackPromoCode(_checkoutInformation.CouponDiscountCode);

                var userMessage = response.GetUserMessageWithWildcard(AppResources.Checkout_PromoCodeSuccessfulMessage, System.Environment.NewLine);
                await _deviceCommunicatorService.PopupAlertAsync(Title, userMessage);

                var distributorCouponInformation = new DistributorCouponInformationDTO
                {
                    DistributorReferenceCode = _checkoutInformation.DistributorReferenceCode,
                    CouponDiscountCode = _checkoutInformation.CouponDiscountCode,
                };

                order.CouponDataCollection.Add(distributorCouponInformation);

                await _shoppingCartService.SaveAsync();

                _checkoutInformation.RefreshCheckout = true;

                await _navigationService.PopModalAsync();
            }
            else
            {
                // On rejection the selection, the checkout's stored code and its coupon id are
                // cleared, while the typed text in the field is left as is.
                var userMessage = response.GetUserMessageWithWildcard(AppResources.Checkout_PromoCodeErrorMessage, System.Environment.NewLine);

                _selectedAvaliableCoupon = new ApplicableCouponDTO();

                foreach (var coupon in AvaliableCoupons)
                    coupon.IsSelected = false;

                _checkoutInformation.CouponDiscountCode = string.Empty;
                _checkoutInformation.CouponId = null;
                await _deviceCommunicatorService.PopupAlertAsync(Title, userMessage);
            }
        }, ExceptionHandlerHelper.HandleConnectionException);
    }

    /// <summary>
    /// Selection is ignored in read-only mode or for a null coupon. Otherwise exactly this coupon
    /// is marked selected and the typed code is blanked.
    /// </summary>
    private void SetAvaliableCoupon(ApplicableCouponDTO coupon)
    {
        if (IsReadOnly)
            return;

        if (coupon == null)
            return;

        foreach (var avaliableCoupon in AvaliableCoupons)
            avaliableCoupon.IsSelected = false;

        coupon.IsSelected = true;

        _selectedAvaliableCoupon = coupon;

        CouponDiscountCode = string.Empty;
    }

    private async Task TermsAndConditionsAsync(ApplicableCouponDTO coupon)
    {
        await NavigateToTermsAndConditionsAsync(coupon.TermsConditions);
    }

    private async Task TermsAndConditionsAsync(ExpiredCouponDTO coupon)
    {
        await NavigateToTermsAndConditionsAsync(coupon.TermsConditions);
    }

    private async Task NavigateToTermsAndConditionsAsync(string termsAndConditions)
    {
        await ExcecuteFuncAsync(async () =>
        {
            if (termsAndConditions.IsNullOrWhiteSpace())
                return;

            // Text that starts with "http" in any letter case, https included, is opened as a
            // normalized web link; any other text is shown in an alert.
            if (termsAndConditions.ToLower().StartsWith("http"))
                await WebNavigationHelper.NavigateToAsync(UrlHelper.NormalizeUrl(termsAndConditions));
            else
                await _deviceCommunicatorService.PopupAlertAsync(Title, termsAndConditions);

        }, ExceptionHandlerHelper.HandleConnectionException);
    }

    /// <summary>
    /// Restores the read-only state from the source: a coupons response gives read-only, checkout
    /// information gives editable, and with neither the state is unchanged.
    /// </summary>
    private void AvaliableCouponsOption()
    {
        ShowAvaliableCoupons = true;
        ShowExpiredCoupons = false;

        if (_couponsResponse != null)
            IsReadOnly = true;
        else if (_checkoutInformation != null)
            IsReadOnly = false;

        CouponsEmpty = !AvaliableCoupons.Any();
        CouponsEmptyMessage = AppResources.Coupon_EmptyListMessageText;
    }

    /// <summary>
    /// Expired coupons can never be applied, so this tab is always read-only.
    /// </summary>
    private void ExpiredCouponsOption()
    {
        ShowAvaliableCoupons = false;
        ShowExpiredCoupons = true;
        IsReadOnly = true;
        CouponsEmpty = !ExpiredCoupons.Any();
        CouponsEmptyMessage = AppResources.Coupon_ExpiredEmptyListMessageText;
    }

    #endregion

    #region Public Properties

    public string CouponDiscountCode
    {
        get => _couponDiscountCode;
        set
        {
            // Only a non-blank value clears a real selection, so SetAvaliableCoupon can blank the
            // field without undoing the selection it has just made.
            if (value.IsNotNullOrWhiteSpace() && _selectedAvaliableCoupon is not null && _selectedAvaliableCoupon.CouponCode.IsNotNullOrWhiteSpace())
            {
                _selectedAvaliableCoupon = new ApplicableCouponDTO();

                foreach (var coupon in AvaliableCoupons)
                    coupon.IsSelected = false;
            }

            SetProperty(ref _couponDiscountCode, value);
        }
    }

    /// <summary>
    /// Get-only and bound, so SetCouponsCollection clears and refills the same instance instead of
    /// replacing it.
    /// </summary>
    public AvaliableCouponCollection AvaliableCoupons { get; } = new();

    public ExpiredCouponCollection ExpiredCoupons { get; } = new();

    public bool CouponsEmpty
    {
        get => _avaliableCouponsEmpty;
        set => SetProperty(ref _avaliableCouponsEmpty, value);
    }

    public string CouponsEmptyMessage
    {
        get => _couponsEmptyMessage;
        set => SetProperty(ref _couponsEmptyMessage, value);
    }

    public bool IsReadOnly
    {
        get => _isReadOnly;
        set => SetProperty(ref _isReadOnly, value);
    }

    public bool ShowAvaliableCoupons
    {
        get => _showAvaliableCoupons;
        set => SetProperty(ref _showAvaliableCoupons, value);
    }

    public bool ShowExpiredCoupons
    {
        get => _showExpiredCoupons;
        set => SetProperty(ref _showExpiredCoupons, value);
    }

    #endregion
}
