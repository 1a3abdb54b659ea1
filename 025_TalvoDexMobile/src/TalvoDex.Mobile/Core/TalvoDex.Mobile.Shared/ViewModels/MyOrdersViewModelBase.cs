/*
 * Provides a shared base for order-list screens: the Orders collection plus commands to open an
 * order's options, dial its advisor, rate it and filter by date range. Subclasses supply
 * LoadOrdersAsync, which the filter commands call after applying or clearing a range. Rating is a
 * two-step flow: ShowRatingPopupCommand stores the chosen order, and RatingCommand later reads it
 * together with the cached customer to build the save request. Most commands run inside the
 * inherited ExcecuteFuncAsync with an exception-handler callback.
 */
namespace TalvoDex.Mobile.Shared.ViewModels;

using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using System.Windows.Input;
using Constants = TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Shared.Resources;
using Evmeria.Core.Mvvm;

internal abstract class MyOrdersViewModelBase : RatingViewModelBase
{
    #region Variables privadas

    private bool _isOpenOptionsPopup;
    /// <summary>
    /// Written by ShowRatingPopupExecute and read by RatingAsync. It stays null until a rating
    /// popup has been opened for some order.
    /// </summary>
    private OrderInformationUI _selectedOrderInformationUI;
    private bool _showMyOrdersControl;
    private bool _showMyExternalOrdersControl;
    private DateTime? _filterFrom;
    private DateTime? _filterTo;
    private DateTime _maxFilterTo;
    private DateTime _defaultFilterFrom;
    private DateTime _defaultFilterTo;
    private bool _isPopupDateFilterOpen;
    /// <summary>
    /// Set to true only after a valid range is applied and loaded, and set back to false after a
    /// clear.
    /// </summary>
    private bool _appliedFilter;

    #endregion

    #region Variables publicas

    public OrderInformationUICollection Orders { get; } = new();
    public ICommand ViewOptionsCommand { get; }
    public ICommand PhoneNumberCommand { get; }
    public ICommand ShowRatingPopupCommand { get; }
    public ICommand RatingCommand { get; }
    public ICommand OpenDateFilterPopupCommand { get; }
    public ICommand CloseDateFilterPopupCommand { get; }
    public ICommand ApplyDateFilterCommand { get; private set; }
    public ICommand ClearDateFilterCommand { get; private set; }

    public bool IsOpenOptionsPopup
    {
        get => _isOpenOptionsPopup;
        set => SetProperty(ref _isOpenOptionsPopup, value);
    }

    public bool ShowMyOrdersControl
    {
        get => _showMyOrdersControl;
        set => SetProperty(ref _showMyOrdersControl, value);
    }

    public bool ShowMyExternalOrdersControl
    {
        get => _showMyExternalOrdersControl;
        set => SetProperty(ref _showMyExternalOrdersControl, value);
    }

    /// <summary>
    /// This computed property has no backing field, so code that changes the filters raises
    /// OnPropertyChanged for it explicitly.
    /// </summary>
    public bool ShowDateLabels => FilterTo.HasValue && FilterFrom.HasValue;
    public DateTime? FilterFrom { get => _filterFrom; set => SetProperty(ref _filterFrom, value); }
    public DateTime? FilterTo { get => _filterTo; set => SetProperty(ref _filterTo, value); }
    public DateTime MaxFilterTo { get => _maxFilterTo; set => SetProperty(ref _maxFilterTo, value); }

    public DateTime DefaultFilterFrom { get => _defaultFilterFrom; set => SetProperty(ref _defaultFilterFrom, value); }
    public DateTime DefaultFilterTo { get => _defaultFilterTo; set => SetProperty(ref _defaultFilterTo, value); }
    public bool IsPopupDateFilterOpen { get => _isPopupDateFilterOpen; set => SetProperty(ref _isPopupDateFilterOpen, value); }

    public bool AppliedFilter { get => _appliedFilter; set => SetProperty(ref _appliedFilter, value); }

    #endregion
    #region Variables protegidas (propietarios pueden manejarlas)
    protected readonly IStoreAccountOrderService _storeAccountOrderService;
    protected readonly IOrderManagerService _orderManagerService;
    protected readonly ICustomerCacheService _customerCacheService;

    #endregion

    public MyOrdersViewModelBase(IStoreAccountOrderService storeAccountOrderService, IOrderManagerService orderManagerService, IRatingService ratingService, ICustomerCacheService customerCacheService) : base(ratingService)
    {
        _storeAccountOrderService = storeAccountOrderService;
        _orderManagerService = orderManagerService;
        _customerCacheService = customerCacheService;

        ViewOptionsCommand = new Command<OrderInformationUI>(async (OrderInformationUI orderInformation) => await ViewOptionsAsync(orderInformation));
        PhoneNumberCommand = new Command<OrderInformationUI>(OpenPhoneNumber);
        ShowRatingPopupCommand = new Command<OrderInformationUI>(ShowRatingPopupExecute);
        RatingCommand = new Command(async () => await RatingAsync());
        OpenDateFilterPopupCommand = new Command(async () => await OpenDateFilterPopupAsync());
        CloseDateFilterPopupCommand = new Command(async () => await CloseDateFilterPopupAsync());
        ApplyDateFilterCommand = new Command(async () => await ApplyDateFilterAsync());
        ClearDateFilterCommand = new Command(async () => await ClearDateFilterAsync());
    }

    #region Metodos Virtuales
    /// <summary>
    /// The default does nothing, so in a subclass that does not override it, applying or clearing a
    /// filter only updates filter state.
    /// </summary>
    protected virtual Task LoadOrdersAsync()
    {
        return Task.CompletedTask;
    }

    #endregion

    #region Metodos Privados

    private async Task ViewOptionsAsync(OrderInformationUI orderInformation)
    {
        await base.ExcecuteFuncAsync(
            async () =>
            {
                // An order with null or empty commands does nothing when tapped.
                if (orderInformation.AvailableCommandByUIModules is not null && orderInformation.AvailableCommandByUIModules.Any())
                {
                    // External orders open the options modal in JallenoColor; every other order
                    // type uses PrimaryColor.
                    var primaryColor = orderInformation.OrderType.Equals(OrderType.External) ? ResourceHelper.JallenoColor : ResourceHelper.PrimaryColor;
                    await _navigationService.NavigateToModalAsync
                            (
                                ViewNames.MyOrdersOptionsView,
                                new NavigationParameters
                                {
                                    {
                                        Constants.Variables.OrderProcessed,
                                        orderInformation
                                    },
                                    {
                                        Constants.Variables.Title,
                                        orderInformation.OrderNumber.Value
                                    },
                                    {
                                        Constants.Variables.OrderOptions,
                                        orderInformation.AvailableCommandByUIModules
                                    },
                                    {
                                        Constants.Variables.PrimaryColor,
                                        primaryColor
                                    }
                                }
                            );
                }
            },
            Helpers.ExceptionHandlerHelper.HandleConnectionException);
    }

    private void OpenPhoneNumber(OrderInformationUI orderInformation)
    {
        try
        {
            // Every exception here is caught and ignored, including a null number, a device
            // without a dialer or any other failure, so the user gets no feedback.
            PhoneDialer.Open(orderInformation.AdvisorPhoneNumber.Value);
        }
        catch (ArgumentNullException)
        {

        }
        catch (FeatureNotSupportedException)
        {
            // Phone Dialer no está habilitado en el dispositivo
        }
        catch (Exception)
        {
            // Algo más ocurrío
        }
    }

    private void ShowRatingPopupExecute(OrderInformationUI orderInformation)
    {
        ExcecuteFunc(() =>
        {
            // The order is stored before the popup opens, so RatingAsync knows which order the
            // score belongs to.
            _selectedOrderInformationUI = orderInformation;
            ShowRatingPopup();
        });
    }

    private async Task RatingAsync()
    {
        await base.ExcecuteFuncAsync(
            async () =>
            {
                // Without a cached customer, the rating is silently dropped.
                var customer = _customerCacheService.Get();
                if (customer is null)
                {
                    return;
                }

                // When the inherited data validation fails, nothing is sent.
                if (!(await ValidateDataAsync()))
                {
                    return;
                }

                var request = new RatingSaveRequestDTO
                {
                    Entity = new RatingSaveDTO
                    {
                        CustomerId = customer.BasicInformation.Id,
                        EntityReferenceCode = _selectedOrderInformationUI.OrderNumber.Value,
                        EntityType = RatingEntityTypeEnum.Order.ToString(),
                        Comment = Comments,
                        Score = Convert.ToInt32(Rating),
                        TransporterName = _selectedOrderInformationUI.TransporterName.Value,
                        TransporterPlate = _selectedOrderInformationUI.VehiclePlate.Value
                    }
                };

                await RateAsync(request);
            },
            Helpers.ExceptionHandlerHelper.HandleConnectionException);
    }
    #endregion

    #region Filtros de fechas

    protected void SetDefaultsDateFilters()
    {
        // The picker's upper bound is one day after now, while both picker defaults are today.
        MaxFilterTo = DateTime.Now.AddDays(1);
        DefaultFilterFrom = DateTime.Now;
        DefaultFilterTo = DateTime.Now;

        // Null filters mean no range is chosen, which makes ShowDateLabels false.
        FilterTo = null;
        FilterFrom = null;

        OnPropertyChanged(nameof(ShowDateLabels));
    }

    private Task OpenDateFilterPopupAsync()
    {
        return Task.Run(() =>
        {
            IsPopupDateFilterOpen = true;
        });
    }

    private Task CloseDateFilterPopupAsync()
    {
        return Task.Run(() =>
        {
            IsPopupDateFilterOpen = false;
        });
    }

    private Task ApplyDateFilterAsync()
    {
        return base.ExcecuteFuncAsync(
            async () =>
            {
                // An invalid range shows the accumulated message and leaves the popup open and the
                // orders unchanged.
                var (isValid, validationMessage) = await ValidateFiltersAsync();

                if (!isValid)
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, validationMessage);
                    return;
                }

                // The popup closes before reloading, and AppliedFilter is set only once the load
                // has completed.
                await CloseDateFilterPopupAsync();
                await LoadOrdersAsync();
                AppliedFilter = true;
                OnPropertyChanged(nameof(ShowDateLabels));
            },
            Helpers.ExceptionHandlerHelper.HandleConnectionException);
    }

    private Task<(bool, string)> ValidateFiltersAsync()
    {
        return Task.Run(() =>
        {
            var isValid = true;
            // The message starts with a header line, and each failed check appends its own line.
            // For example, if only From is set, the message holds the header plus the null-date
            // line.
            var validationMessage = AppResources.MyOrders_External_DatePicker_ValidationMessage + Environment.NewLine;

            if (!FilterFrom.HasValue || !FilterTo.HasValue)
            {
                validationMessage += AppResources.MyOrders_External_DatePicker_DateNullMessage + Environment.NewLine;

                isValid = false;
            }

            // A lifted comparison with either date null yields false, so a missing date adds only
            // the null message. With From on the 10th and To on the 5th, the from-greater line is
            // added.
            if (FilterFrom > FilterTo)
            {
                validationMessage += AppResources.MyOrders_External_DatePicker_DateFromGreatherDateToMessage + Environment.NewLine;

                isValid = false;
            }

            return (isValid, validationMessage);
        });
    }

    private Task ClearDateFilterAsync()
    {
        return base.ExcecuteFuncAsync(
            async () =>
            {
                // Both sides are cleared and then nulled again by SetDefaultsDateFilters, which
                // also resets the picker bounds before reloading unfiltered orders.
                await ClearFromFilterSelectionAsync();
                await ClearToFilterSelectionAsync();

                SetDefaultsDateFilters();
                await LoadOrdersAsync();
                AppliedFilter = false;
                OnPropertyChanged(nameof(ShowDateLabels));
            },
            Helpers.ExceptionHandlerHelper.HandleException);
    }

    /// <summary>
    /// Public, so the view can clear one side of the range on its own.
    /// </summary>
    public Task ClearFromFilterSelectionAsync()
    {
        return Task.Run(() =>
        {
            FilterFrom = null;
        });
    }

    public Task ClearToFilterSelectionAsync()
    {
        return Task.Run(() =>
        {
            FilterTo = null;
        });
    }
    #endregion
}
