/*
 * Loads the cached customer's payment history for a date range and shows it in a view with a
 * filter popup. When the view appears, and after the filter is applied or cleared,
 * FetchCustomerPaymentHistory sends FilterFrom, FilterTo and the customer's identification to the
 * history service and replaces Payments with the result. The constructor seeds the range to the
 * last month through SetDefaultsFilters, so the first load is already bounded. AppliedFilter,
 * ShowNotFound and ShowInformativeMessage are computed, so they get no change notification of
 * their own and are raised by hand after each fetch.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Mvvm;
using CommunityToolkit.Mvvm.ComponentModel;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Shared.Helpers;
using System.Windows.Input;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    public class PaymentHistoryViewModel : PlatformViewModelBase
    {
        #region Private Properties
        /// <summary>
        /// Each fetch replaces this list with a new instance instead of changing the existing one.
        /// </summary>
        private ObservableList<CustomerPaymentHistoryDTO> _payments;
        private DateTime? _filterFrom;
        private DateTime? _filterTo;
        private bool _isPopupFilterOpen;
        /// <summary>
        /// Inside this class only SetDefaultsFilters writes these three values.
        /// </summary>
        private DateTime _maxFilterTo;
        private DateTime _defaultFilterFrom;
        private DateTime _defaultFilterTo;
        private string _informativeMessage;
        private readonly ICustomerPaymentHistoryService _customerPaymentHistoryService;
        private readonly ICustomerCacheService _customerCacheService;
        #endregion

        #region Commands
        public ICommand OpenFilterPopupCommand { get; }
        public ICommand CloseFilterPopupCommand { get; private set; }
        public ICommand ApplyFilterCommand { get; private set; }
        public ICommand ClearFilterCommand { get; private set; }
        #endregion

        #region Public Properties
        public ObservableList<CustomerPaymentHistoryDTO> Payments
        {
            get { return _payments; }
            set { SetProperty(ref _payments, value); }
        }
        public DateTime? FilterFrom
        {
            get { return _filterFrom; }
            set { SetProperty(ref _filterFrom, value); }
        }
        public DateTime? FilterTo
        {
            get { return _filterTo; }
            set { SetProperty(ref _filterTo, value); }
        }
        public bool IsPopupFilterOpen 
        {
            get { return _isPopupFilterOpen; }
            set { SetProperty(ref _isPopupFilterOpen, value); }
        }
        public DateTime MaxFilterTo
        {
            get { return _maxFilterTo; }
            set { SetProperty(ref _maxFilterTo, value); }
        }
        public DateTime DefaultFilterFrom
        {
            get { return _defaultFilterFrom; }
            set { SetProperty(ref _defaultFilterFrom, value); }
        }
        public DateTime DefaultFilterTo
        {
            get { return _defaultFilterTo; }
            set { SetProperty(ref _defaultFilterTo, value); }
        }
        /// <summary>
        /// Needs both bounds to be set. FetchCustomerPaymentHistory raises the change notification
        /// for it after every load.
        /// </summary>
        public bool AppliedFilter
        {
            get { return FilterTo != null && FilterFrom != null; }
        }
        public string InformativeMessage
        {
            get { return _informativeMessage; }
            set { SetProperty(ref _informativeMessage, value); }
        }
        public bool ShowInformativeMessage => !string.IsNullOrEmpty(InformativeMessage);
        /// <summary>
        /// True for both a null list and an empty one, so a failed search also shows the not-found
        /// state.
        /// </summary>
        public bool ShowNotFound => Payments == null || !Payments.Any();
        #endregion

        public PaymentHistoryViewModel(
            ICustomerPaymentHistoryService customerPaymentHistoryService,
            ICustomerCacheService customerCacheService) : base()
        {
            Title = "Histórico de Pagos";
            OpenFilterPopupCommand = new Command(async () => await OpenFilterPopupAsync());
            CloseFilterPopupCommand = new Command(async () => await CloseFilterPopupAsync());
            ApplyFilterCommand = new Command(async () => await ApplyFilterAsync());
            ClearFilterCommand = new Command(async () => await ClearFilterAsync());
            // Runs before the services are assigned. It only touches the date properties, so the
            // first fetch on appearing uses the default one-month range.
            SetDefaultsFilters();
            _customerPaymentHistoryService = customerPaymentHistoryService;
            _customerCacheService = customerCacheService;
        }

        #region Protected Methods
        /// <summary>
        /// Every appearance refetches the history. Connection errors from the base call or the
        /// fetch go to ExceptionHandlerHelper.HandleConnectionException.
        /// </summary>
        public override Task OnViewAppearingAsync()
        {
            return ExcecuteFuncAsync(async () =>
            {
                await base.OnViewAppearingAsync();
                await FetchCustomerPaymentHistory();
            }, ExceptionHandlerHelper.HandleConnectionException);
        }
        #endregion
        #region Private Methods
        private async Task FetchCustomerPaymentHistory()
        {
            var customer = _customerCacheService.Get();
            // GetValueOrDefault turns a cleared bound into default(DateTime), the minimum DateTime
            // value, so a null bound is sent as that date and not left out.
            var searchResult = await _customerPaymentHistoryService.GetAllAsync(new CustomerPaymentHistoryRequestDTO()
            {
                StartDate = FilterFrom.GetValueOrDefault(),
                FinalDate = FilterTo.GetValueOrDefault(),
                Identification = customer.BasicInformation.Identification
            });
            // The load counts as successful only when the response has no errors and the payload
            // reports Successful. Otherwise Payments becomes empty and InformativeMessage keeps
            // its previous value.
            if (!searchResult.Data.HasErrors && searchResult.Data.Payload.Successful)
            {
                Payments = new ObservableList<CustomerPaymentHistoryDTO>(searchResult.Data.Payload.EntityCollection);
                InformativeMessage = searchResult.Data.Payload.InformativeMessage;
                // The InformativeMessage setter does not notify ShowInformativeMessage, so it is
                // raised here.
                OnPropertyChanged(nameof(ShowInformativeMessage));
            }
            else
            {
                Payments = new ObservableList<CustomerPaymentHistoryDTO>();
            }
            OnPropertyChanged(nameof(AppliedFilter));
            OnPropertyChanged(nameof(ShowNotFound));
        }
        
        /// <summary>
        /// Clears only the lower bound. ClearFilterAsync uses it, and it is public so the view can
        /// call it too.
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
        public Task OpenFilterPopupAsync()
        {
            return Task.Run(() =>
            {
                IsPopupFilterOpen = true;
            });
        }
        public Task CloseFilterPopupAsync()
        {
            return Task.Run(() =>
            {
                IsPopupFilterOpen = false;
            });
        }

        /// <summary>
        /// An invalid range shows the validation text in an alert, leaves the popup open and skips
        /// the fetch. A valid range closes the popup first and then reloads.
        /// </summary>
        public Task ApplyFilterAsync()
        {
            return ExcecuteFuncAsync(async () =>
            {
                var validation = await ValidateFiltersAsync();
                if (!validation.Item1)
                {
                    await _deviceCommunicatorService.PopupAlertAsync(AppResources.PaymentHistory_AlertTitle, validation.Item2, "Aceptar", "Cancelar");
                    return;
                }
                await CloseFilterPopupAsync();
                await FetchCustomerPaymentHistory();
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// The message always starts with the general validation header and only carries the reason
        /// when the range is invalid. The lifted comparison is false when either bound is null, so
        /// a half-empty range passes. A From later than To fails.
        /// </summary>
        private Task<(bool, string)> ValidateFiltersAsync()
        {
            return Task.Run(() =>
            {
                var isValid = true;
                var validationMessage = AppResources.PaymentHistory_ValidationMessage + Environment.NewLine;
                if (FilterFrom > FilterTo)
                {
                    validationMessage += AppResources.PaymentHistory_FromGreatherTo;
                    isValid = false;
                }
                return (isValid, validationMessage);
            });
        }
        /// <summary>
        /// Clearing nulls both bounds and then sets them straight back to the defaults. The reload
        /// therefore uses the last-month range, not an open range.
        /// </summary>
        private Task ClearFilterAsync()
        {
            return ExcecuteFuncAsync(async () =>
            {
                await ClearFromFilterSelectionAsync();
                await ClearToFilterSelectionAsync();
                SetDefaultsFilters();
                await FetchCustomerPaymentHistory();
            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// At time T, From becomes T minus one month, To becomes T, and MaxFilterTo becomes T plus
        /// one day. These values include the time of day. AddMonths moves to the last day of a
        /// shorter month when needed.
        /// </summary>
        private void SetDefaultsFilters()
        {
            MaxFilterTo = DateTime.Now.AddDays(1);
            DefaultFilterFrom = DateTime.Now;
            DefaultFilterTo = DateTime.Now;
            FilterTo = DateTime.Now;
            FilterFrom = DateTime.Now.AddMonths(-1);
        }
        #endregion
    }
}
