/*
 * Backs the account screen. When the view appears, OnViewAppearingAsync loads the customer's
 * addresses and the branch offices, then picks a branch. SetSelectedBranchOfficeAsync narrows the
 * addresses to that branch and picks one. SetSelectedAddressAsync then refreshes the quota and the
 * positive balance for that address. The customer record comes from the cache at construction
 * time. The two update methods write accepted changes back to that cache. While the load runs, a
 * shared flag stops those update methods from sending requests.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using Evmeria.Core.Network.Entity;
using Evmeria.Mobile.Core;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;
using System.Windows.Input;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class MyAccountViewModel : MobileViewModelBase
    {
        #region Properties

        /// <summary>
        /// Source of Customer at construction and the store that AcceptTermsCustomer and
        /// ReceivePromotionalCommunicationsCustomer write back to after a successful update.
        /// </summary>
        private readonly ICustomerCacheService _customerCacheService;
        private readonly ICustomerService _customerService;
        private readonly ICustomerAddressService _customerAddressService;
        private readonly IPositiveBalanceService _positiveBalanceService;
        private readonly IApplicationMonitoringService _applicationMonitoringService;
        private readonly ICustomerGiftBonusService _customerGiftBonusService;

        /// <summary>
        /// Set for the duration of the load in OnViewAppearingAsync. AcceptTermsCustomer and
        /// ReceivePromotionalCommunicationsCustomer return at once while it is true, because the
        /// load itself assigns AcceptTerms and ReceivePromotionalCommunications from the cached
        /// customer.
        /// </summary>
        private bool _isOnViewAppearingRunning;

        private string _customerQuota;
        public string CustomerQuota
        {
            get => _customerQuota;
            set => SetProperty(ref _customerQuota, value);
        }

        private string _availableQuota;
        public string AvailableQuota
        {
            get => _availableQuota;
            set => SetProperty(ref _availableQuota, value);
        }

        private string _positiveBalance;
        public string PositiveBalance
        {
            get => _positiveBalance;
            set => SetProperty(ref _positiveBalance, value);
        }

        private bool _acceptTerms;
        public bool AcceptTerms
        {
            get => _acceptTerms;
            set => SetProperty(ref _acceptTerms, value);
        }

        private bool _receivePromotionalCommunications;
        public bool ReceivePromotionalCommunications
        {
            get => _receivePromotionalCommunications;
            set => SetProperty(ref _receivePromotionalCommunications, value);
        }

        private BranchOffice _selectedBranchOffice;
        public BranchOffice SelectedBranchOffice
        {
            get => _selectedBranchOffice;
            set => SetProperty(ref _selectedBranchOffice, value);
        }

        private CustomerAddressDTO _selectedAddress;
        public CustomerAddressDTO SelectedAddress
        {
            get => _selectedAddress;
            set => SetProperty(ref _selectedAddress, value);
        }

        /// <summary>
        /// Holds every address of the customer, unfiltered. SetSelectedBranchOfficeAsync derives
        /// Addresses from it on each branch change. It stays null, or keeps an earlier load, when
        /// the address request reports errors, and Addresses then stays empty.
        /// </summary>
        private CustomerAddressColletionDTO _customerAddresses;

        /// <summary>
        /// Read from the cache once, in the constructor. OnViewAppearingAsync, RefreshQuota and the
        /// two update methods read Customer.BasicInformation directly, so the cache must hold a
        /// customer before this view model is built.
        /// </summary>
        public CustomerActiveInformationDTO Customer { get; set; }

        public ObservableList<BranchOffice> BranchOffices { get; set; } = [];

        public ObservableList<CustomerAddressDTO> Addresses { get; set; } = [];

        public ICommand HabeasDataCommand { get; }

        public ICommand TermsConditionsCommand { get; }

        public ICommand PrivacyPolicyCommand { get; }

        private string _giftBonusAmount;
        public string GiftBonusAmount
        {
            get => _giftBonusAmount;
            set => SetProperty(ref _giftBonusAmount, value);
        }

        private bool _showPositiveBalance;
        public bool ShowPositiveBalance
        {
            get => _showPositiveBalance;
            set => SetProperty(ref _showPositiveBalance, value);
        }

        private bool _showGiftBonusAmount;
        public bool ShowGiftBonusAmount
        {
            get => _showGiftBonusAmount;
            set => SetProperty(ref _showGiftBonusAmount, value);
        }

        #endregion

        #region Constructors

        public MyAccountViewModel(ICustomerCacheService customerCacheService,
                                    ICustomerAddressService customerAddressService,
                                    ICustomerService customerService,
                                    IPositiveBalanceService positiveBalanceService,
                                    IApplicationMonitoringService applicationMonitoringService,
                                    ICustomerGiftBonusService customerGiftBonusService)
        {
            Title = "Mi Cuenta";

            _customerCacheService = customerCacheService;
            _customerService = customerService;
            _customerAddressService = customerAddressService;
            _positiveBalanceService = positiveBalanceService;
            _applicationMonitoringService = applicationMonitoringService;
            _customerGiftBonusService = customerGiftBonusService;

            HabeasDataCommand = new Command(() => Browser.OpenAsync(AppSettingsHelper.HabeasDataUrl));
            TermsConditionsCommand = new Command(() => Browser.OpenAsync(AppSettingsHelper.TermsConditionsUrl));
            PrivacyPolicyCommand = new Command(() => Browser.OpenAsync(AppSettingsHelper.PrivacyPolicyUrl));

            // Loaded here rather than on appearing, so the same instance is shared by all later
            // calls and mutated in place by the update methods.
            Customer = _customerCacheService.Get();
        }

        #endregion

        #region Events

        public override async Task OnViewAppearingAsync()
        {
            // ExcecuteFuncAsync receives the load body, a connection exception handler and a final
            // callback.
            await ExcecuteFuncAsync(async () =>
            {
                _isOnViewAppearingRunning = true;

                // Carga de direcciones del cliente.
                var customerAddressesResponse = await _customerAddressService.GetAddressesByCustomerIdAsync(Customer.BasicInformation.Id);
                // On errors or a null payload the previous _customerAddresses is kept as it was.
                if (!customerAddressesResponse.Data.HasErrors && customerAddressesResponse.Data.Payload != null)
                {
                    _customerAddresses = customerAddressesResponse.Data.Payload;
                }

                // Carga de sucursales.
                var branchOffices = await CustomerHelper.GetBranchOfficesAsync();
                // Cleared before refilling so repeated appearances do not duplicate the branch
                // list.
                BranchOffices.Clear();
                BranchOffices.AddRange(branchOffices);

                // Carga la sucursal seleccionada por el cliente.
                var customerCurrentBranchOffice = await CustomerHelper.GetBranchOfficeAsync();
                // A saved branch whose id is Guid.Empty counts as no saved branch, so the first
                // branch is used instead.
                if (customerCurrentBranchOffice is not null && !customerCurrentBranchOffice.Id.Equals(Guid.Empty))
                {
                    // If the saved id is not in the loaded list, FirstOrDefault yields null and
                    // SetSelectedBranchOfficeAsync returns without changing the selection. There
                    // is no fallback to the first branch on this path.
                    await SetSelectedBranchOfficeAsync(BranchOffices.Where(b => b.Id.Equals(customerCurrentBranchOffice.Id)).FirstOrDefault());
                }
                else
                {
                    await SetSelectedBranchOfficeAsync(BranchOffices.FirstOrDefault());
                }

                // The terms count as accepted when a TermsAndConditions timestamp exists, whatever
                // its value.
                AcceptTerms = Customer.BasicInformation.TermsAndConditions.HasValue;
                ReceivePromotionalCommunications = Customer.BasicInformation.ReceivePromotionalCommunications;

                // Runs after the branch and address selection, so the quota and balance refresh
                // triggered there has already completed.
                await GetCustomerGiftBonus();

                _isOnViewAppearingRunning = false;

            }, ExceptionHandlerHelper.HandleConnectionException, () =>
            {
                // The flag is also cleared in this last callback, so the update methods do not
                // stay blocked if this callback runs after a failed load.
                _isOnViewAppearingRunning = false;
            });
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the balance for SelectedAddress.Id. On a null response or errors the text is
        /// cleared and hidden.
        /// </summary>
        public async Task RefreshPositiveBalance()
        {
            var request = new PositiveBalanceRequestDTO()
            {
                Id = SelectedAddress.Id
            };

            var positiveBalanceResponse = await _positiveBalanceService.GetPositiveBalance(request);

            if (positiveBalanceResponse != null &&
                positiveBalanceResponse.Data.HasErrors.Equals(false))
            {
                PositiveBalance = positiveBalanceResponse.Data.Payload.AmountFormatted;
                // Visibility depends on the raw amount, not the formatted text. An amount of 0
                // keeps the balance hidden even though AmountFormatted has a value.
                ShowPositiveBalance = positiveBalanceResponse.Data.Payload.Amount > 0;
            }
            else
            {
                PositiveBalance = string.Empty;
                ShowPositiveBalance = false;
            }
        }

        public async Task RefreshQuota()
        {
            // For customers without quota nothing is assigned, so both quota texts keep whatever
            // they held before, which is null on a fresh instance.
            if (Customer.BasicInformation.HasQuota)
            {
                if (SelectedAddress == null)
                {
                    AvailableQuota = string.Empty;
                    CustomerQuota = string.Empty;
                    return;
                }
                else
                {
                    var customerRouteResponse = await _customerService.GetCustomerRouteByAddressAsync(SelectedAddress.Id);
                    // Both texts come from the same route response. A null response clears both of
                    // them.
                    AvailableQuota = customerRouteResponse == null ? string.Empty : customerRouteResponse.AvailableQuotaFormatted;
                    CustomerQuota = customerRouteResponse == null ? string.Empty : customerRouteResponse.QuotaFormatted;
                }
            }
        }

        /// <summary>
        /// Refreshes the quota first, then the positive balance. IsProcessing is passed as both a
        /// setter and a getter, so the helper can read and update the busy state around the two
        /// calls.
        /// </summary>
        public async Task RefreshCustomerData()
        {
            await ExcecuteFuncAsync(async () =>
            {
                await RefreshQuota();
                await RefreshPositiveBalance();
            }, isProcessing =>
            {
                IsProcessing = isProcessing;
            }, () => IsProcessing);
        }

        public async Task AcceptTermsCustomer()
        {
            if (_isOnViewAppearingRunning)
            {
                return;
            }

            await ExcecuteFuncAsync(async () =>
            {
                // The device IP addresses are serialised to JSON and sent as one string. The IMEI
                // field is sent empty.
                var deviceAddress = await _deviceCommunicatorService.GetIPAddressesAsync();
                var clientIpaddress = deviceAddress.ToJSON();
                var clientImei = "";
                var termAndConditionsRequest = new UserAccountRequestDTO()
                {
                    CustomerId = Customer.BasicInformation.Id,
                    ClientIpaddress = clientIpaddress,
                    ClientImei = clientImei
                };

                var response = await _customerService.UpdateAcceptTermsAsync(termAndConditionsRequest);
                // Only a successful payload updates the local record. Otherwise the cached
                // customer is left unchanged and no popup is shown.
                if (response.Data.Payload.Successful)
                {
                    Customer.BasicInformation.ClientIpaddress = clientIpaddress;
                    Customer.BasicInformation.ClientImei = clientImei;
                    // The local acceptance time is stamped on the device clock, not taken from the
                    // response.
                    Customer.BasicInformation.TermsAndConditions = DateTime.Now;

                    // Saving keeps the cached copy in step, so AcceptTerms reads as true on the
                    // next load through TermsAndConditions.HasValue.
                    _customerCacheService.Save(Customer);

                    await _deviceCommunicatorService.PopupAlertAsync("Mi Cuenta", response.Data.Payload.Message);
                }
            }, isProcessing =>
            {
                IsProcessing = isProcessing;
            }, () => IsProcessing);
        }

        public async Task ReceivePromotionalCommunicationsCustomer()
        {
            if (_isOnViewAppearingRunning)
            {
                return;
            }

            await ExcecuteFuncAsync(async () =>
            {
                // Sends the current value of the ReceivePromotionalCommunications property, so the
                // property must already hold the new choice when this runs.
                var receivePromotionalCommunications = new UserAccountRequestDTO()
                {
                    CustomerId = Customer.BasicInformation.Id,
                    ReceivePromotionalCommunications = ReceivePromotionalCommunications
                };

                var response = await _customerService.UpdateReceivePromotionalCommunicationsAsync(receivePromotionalCommunications);
                if (response.Data.Payload.Successful)
                {
                    Customer.BasicInformation.ReceivePromotionalCommunications = ReceivePromotionalCommunications;

                    _customerCacheService.Save(Customer);

                    await _deviceCommunicatorService.PopupAlertAsync("Mi Cuenta", response.Data.Payload.Message);

                    // The four channel properties all mirror the single opt-in choice. Both
                    // do-not-disturb properties are always sent as false. Opting out, for example,
                    // sends false for all six.
                    var analyticsParameters = new AnalyticsParameters {
                        { "clevertap_msg_push", ReceivePromotionalCommunications },
                        { "clevertap_msg_email", ReceivePromotionalCommunications },
                        { "clevertap_msg_sms", ReceivePromotionalCommunications },
                        { "clevertap_msg_whatsapp", ReceivePromotionalCommunications },
                        { "clevertap_msg_dnd_phone", false },
                        { "clevertap_msg_dnd_email", false }
                    };
                    _applicationMonitoringService.TrackUserProperties(analyticsParameters);
                }
            }, isProcessing =>
            {
                IsProcessing = isProcessing;
            }, () => IsProcessing);

        }

        public async Task GetCustomerGiftBonus()
        {
            // The null-conditional chain passes a null identification when Customer or
            // BasicInformation is missing, instead of throwing here.
            var giftbonus = await _customerGiftBonusService.GetCustomerGiftBonusValue(Customer?.BasicInformation?.Identification);
            decimal giftBonusValue = giftbonus.GiftBonusValue;
            string giftBonusFormatted = giftbonus.GiftBonusFormatted;

            GiftBonusAmount = giftBonusFormatted;
            // Shown only for a positive value. A zero or negative bonus hides the amount while
            // still storing its formatted text.
            ShowGiftBonusAmount = giftBonusValue > 0;
        }

        public async Task SetSelectedBranchOfficeAsync(BranchOffice branchOffice)
        {
            // A null branch leaves the current selection, Addresses and SelectedAddress untouched.
            if (branchOffice == null)
            {
                return;
            }

            SelectedBranchOffice = branchOffice;

            // Carga direcciones según la sucursal seleccionada.
            Addresses.Clear();

            if (_customerAddresses != null)
            {
                // Carga las direcciones del cliente según la sucursal seleccionada.
                Addresses.AddRange(_customerAddresses.Where(x => x.BranchOfficeId.Equals(Guid.Empty) || x.BranchOfficeId.Equals(_selectedBranchOffice.Id)));

                // Carga la dirección actual del cliente.
                var customerCurrentAddress = await CustomerHelper.GetAddressAsync();
                if (customerCurrentAddress is not null && !customerCurrentAddress.Id.Equals(Guid.Empty))
                {
                    // When the saved address is not among the filtered ones, the first listed
                    // address is selected instead. In the example above, a saved B under branch X
                    // falls back to A.
                    var customerAddress = Addresses.Where(a => a.Id.Equals(customerCurrentAddress.Id)).FirstOrDefault() ?? Addresses.FirstOrDefault();
                    await SetSelectedAddressAsync(customerAddress);
                }
                else
                {
                    // An empty filtered list passes null, so SelectedAddress keeps its previous
                    // value and no refresh runs.
                    await SetSelectedAddressAsync(Addresses.FirstOrDefault());
                }
            }
        }

        /// <summary>
        /// Every non-null selection triggers a quota and balance refresh through
        /// RefreshCustomerData, including a re-selection of the same address.
        /// </summary>
        public async Task SetSelectedAddressAsync(CustomerAddressDTO customerAddress)
        {
            if (customerAddress == null)
            {
                return;
            }

            SelectedAddress = customerAddress;
            await RefreshCustomerData();
        }

        #endregion
    }
}
