/*
 * Lets the customer pick a payment method, and a credit card when that method needs one, for a
 * checkout shown as a modal. NavigateParameters receives the caller's CheckoutInformationUI. The
 * class changes that object directly and sets RefreshCheckout when the choice changed, so
 * NavigateParameters has to run before appearing, because later steps read it. On appearing, the
 * class loads the empty-card messages and then the payment methods for the checkout's address,
 * distributor and total. Choosing the credit-card method refreshes the cached cards and opens the
 * card popup, and a card added through the payment service's OnCardAdded event triggers the same
 * refresh. ReturnToCheckOut checks the selection, copies it into the checkout information and
 * closes the modal.
 */
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using Evmeria.Mobile.Core.Entity;
using Evmeria.Mobile.Core.Interfaces;
using CommunityToolkit.Mvvm.ComponentModel;
using TalvoDex.Core.DTO;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Shared.Helpers;
using OnlinePayments.Core.DTO.CreditCard;
using System.Windows.Input;
using Constants = TalvoDex.Mobile.Services.Constants;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class PaymentMethodsViewModel : MobileViewModelBase
    {
        #region Private Properties
        /// <summary>
        /// Read once in the constructor. RefreshCreditCards builds the card list from this object's
        /// Cards and does not read the cache again.
        /// </summary>
        private CustomerActiveInformationDTO _customer;
        private PaymentMethod _selectedPaymentMethod;
        private CreditCardUI _selectedCreditCard;
        private bool _creditCardPopup;
        private string _titleMessage;
        private string _messageCardNotFound;
        private readonly ICustomerCacheService _customerCacheService;
        private readonly IApplicationMonitoringService _applicationMonitoringService;
        private readonly IPaymentMethodsService _paymentMethodsService;
        private readonly TalvoDex.Mobile.Shared.Models.Payments.IPaymentService _paymentService;
        private readonly IClientMessageCacheService _clientMessageCacheService;
        /// <summary>
        /// The same instance the caller passed in, so changes made here reach the checkout screen.
        /// </summary>
        private CheckoutInformationUI _checkoutInformation;
        private bool _creditCardNotFound;
        #endregion

        #region Public  Properties

        public ICommand ReturnToCheckOutCommand { get; }
        public ICommand CloseModalViewCommand { get; }
        public ICommand SelectedPaymentMethodCommand { get; }
        public ICommand CloseCreditCardPopupCommand { get; }
        public ICommand SelectedCreditCardCommand { get; }
        public ICommand SelectCreditCardPopupCommand { get; }

        public ICommand AddCardCommand { get; }

        /// <summary>
        /// This resource text is the lookup key for the cached client message, not text shown to
        /// the user. The next two strings are the fallbacks used when no cached message exists.
        /// </summary>
        private string _emptyCardList = AppResources.Checkout_PaymentMethods_CreditCard_EmptyCardList;

        private string _emptyCardTitleMessage = AppResources.Checkout_PaymentMethods_CreditCard_EmptyCardTitleMessage;

        private string _emptyCardMessageCardNotFound = AppResources.Checkout_PaymentMethods_CreditCard_EmptyCardMessageCardNotFound;


        public string MessageCardNotFound
        {
            get => _messageCardNotFound;
            set => SetProperty(ref _messageCardNotFound, value);
        }

        public string TitleMessage
        {
            get => _titleMessage;
            set => SetProperty(ref _titleMessage, value);
        }

        public CustomerActiveInformationDTO Customer
        {
            get { return _customer; }
            set { SetProperty(ref _customer, value); }
        }
        /// <summary>
        /// The getter ignores the backing field and returns the first item flagged IsSelected. The
        /// setter flags every item whose Name matches the given value, and null clears all flags.
        /// The backing field is only updated so that SetProperty can raise change notification.
        /// </summary>
        public PaymentMethod SelectedPaymentMethod
        {
            get { return PaymentMethods.FirstOrDefault(paymentMethod => paymentMethod.IsSelected); }
            set
            {
                if (value != null)
                    foreach (var paymentMethod in PaymentMethods)
                    {
                        paymentMethod.IsSelected = paymentMethod.PurchaseAvailablePaymentMethod.Name.Equals(value.PurchaseAvailablePaymentMethod.Name);
                    }
                else
                    foreach (var paymentMethod in PaymentMethods)
                    {
                        paymentMethod.IsSelected = false;
                    }
                SetProperty(ref _selectedPaymentMethod, value);
            }
        }
        public bool CreditCardPopup
        {
            get => _creditCardPopup;
            set { SetProperty(ref _creditCardPopup, value); }
        }
        /// <summary>
        /// Every card is deselected first, then the given card is flagged. If no card in the list
        /// has its CardToken, the card is appended, so a card chosen from outside the list still
        /// shows up. Null only clears the flags.
        /// </summary>
        public CreditCardUI SelectedCreditCard
        {
            get { return _selectedCreditCard; }
            set
            {
                foreach (var card in CreditCards)
                {
                    card.IsSelected = false;
                }
                if (value != null)
                {
                    value.IsSelected = true;
                    if (CreditCards.Any(c => c.CardInfo.CardToken.Equals(value.CardInfo.CardToken)).Equals(false))
                    {
                        CreditCards.Add(value);
                    }
                }
                SetProperty(ref _selectedCreditCard, value);
            }
        }

        private ObservableList<CreditCardUI> _creditCards = new ObservableList<CreditCardUI>();
        public ObservableList<CreditCardUI> CreditCards
        {
            get { return _creditCards; }
            set { SetProperty(ref _creditCards, value); }
        }

        private ObservableList<PaymentMethod> _paymentMethods = new ObservableList<PaymentMethod>();
        public ObservableList<PaymentMethod> PaymentMethods
        {
            get { return _paymentMethods; }
            set { SetProperty(ref _paymentMethods, value); }
        }

        /// <summary>
        /// Set by RefreshCreditCards when the cache refresh reports failure.
        /// </summary>
        public bool CreditCardNotFound
        {
            get { return _creditCardNotFound; }
            set { SetProperty(ref _creditCardNotFound, value); }
        }
        #endregion

        public PaymentMethodsViewModel(ICustomerCacheService customerCacheService,
            TalvoDex.Mobile.Shared.Models.Payments.IPaymentService paymentService,
            IClientMessageCacheService clientMessageCacheService,
            IApplicationMonitoringService applicationMonitoringService,
            IPaymentMethodsService paymentMethodsService) : base()
        {
            Title = AppResources.Checkout_PaymentMethods_Title;
            _customerCacheService = customerCacheService;
            _paymentService = paymentService;
            _applicationMonitoringService = applicationMonitoringService;
            // A card added through the tokenization flow reloads the card list and reopens the
            // card popup.
            _paymentService.OnCardAdded += PaymentService_OnCardAddedAsync;
            _clientMessageCacheService = clientMessageCacheService;
            _paymentMethodsService = paymentMethodsService;
            Customer = _customerCacheService.Get();

            ReturnToCheckOutCommand = new Command(async () => await ReturnToCheckOut());
            SelectedPaymentMethodCommand = new Command<PaymentMethod>(async (PaymentMethod paymentMethod) => await SetSelectedPaymentMethodAsync(paymentMethod));
            SelectedCreditCardCommand = new Command<CreditCardUI>((selectedCreditCard) => SelectedCreditCard = selectedCreditCard);
            SelectCreditCardPopupCommand = new Command(async () => await SelectCreditCardPopupAsync());
            // Resets both selections and empties the list. The next credit-card choice therefore
            // rebuilds the list from the customer's cards.
            CloseCreditCardPopupCommand = new Command(() =>
            {
                SelectedPaymentMethod = null;
                SelectedCreditCard = null;
                CreditCardPopup = false;
                CreditCards.Clear();
            });
            // Records the close for analytics and then pops the modal. No selection is written
            // into the checkout information on this path.
            CloseModalViewCommand = new Command(() => ExcecuteFunc(() =>
            {
                _applicationMonitoringService.TrackCheckout(new AnalyticsParameters { { "closed_view", "CloseCheckout " } });
                _navigationService.PopModalAsync();
            }));
            // The card popup is hidden before the tokenization view opens. It reopens when
            // OnCardAdded fires and RefreshCreditCards runs.
            AddCardCommand = new Command(async () => await ExcecuteFuncAsync(async () =>
            {
                CreditCardPopup = false;
                await _paymentService.DisplayCardTokenizationViewAsync();
            }, ExceptionHandlerHelper.HandleConnectionException));
        }

        #region Protected Methods
        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            _checkoutInformation = navigationParameters.GetValue<CheckoutInformationUI>(Constants.Variables.CheckoutInformation);
            // Starts at false, so the checkout screen reloads only if ReturnToCheckOut records a
            // change.
            _checkoutInformation.RefreshCheckout = false;
        }
        /// <summary>
        /// Loads the empty-card messages first and the payment methods second.
        /// </summary>
        public override async Task OnViewAppearingAsync()
        {
            await GetClientMessageCardsEmtpy();
            await GetPaymentMethods();
        }

        /// <summary>
        /// Uses the first cached message for the key when there is at least one. Otherwise it falls
        /// back to the resource strings.
        /// </summary>
        public async Task GetClientMessageCardsEmtpy()
        {
            await this.ExcecuteFuncAsync(async () =>
            {
                var msg = _clientMessageCacheService.Get(_emptyCardList);
                if (msg.Count() > 0)
                {
                    var clientMessageDTO = msg.FirstOrDefault();
                    TitleMessage = clientMessageDTO.Title;
                    MessageCardNotFound = clientMessageDTO.Message;
                }
                else
                {
                    TitleMessage = _emptyCardTitleMessage;
                    MessageCardNotFound = _emptyCardMessageCardNotFound;
                }


            });
        }

        /// <summary>
        /// Connects the payment service's event to the async card refresh.
        /// </summary>
        private async void PaymentService_OnCardAddedAsync(object sender, CardAddedArgs cardAddedArgs)

        {
            await RefreshCreditCards();
        }
        /// <summary>
        /// The not-found flag is reset first. A failed refresh sets it, and the list is rebuilt
        /// only when it is empty. A successful refresh always rebuilds the list from
        /// Customer.Cards. For example, with 2 cards listed and a failed refresh the 2 cards stay;
        /// with an empty list they are rebuilt. In every case the popup ends up open.
        /// </summary>
        private async Task RefreshCreditCards()
        {
            await ExcecuteFuncAsync(async () =>
            {
                CreditCardNotFound = false;
                var refreshed = await _customerCacheService.RefreshCreditCardsAsync();

                if (!refreshed)
                {
                    CreditCardNotFound = true;
                }
                if (CreditCards.Count.Equals(0) || refreshed)
                {
                    var cardsList = Customer.Cards.Select(card => new CreditCardUI { CardInfo = card }).ToList();
                    CreditCards.Clear();
                    CreditCards.AddRange(cardsList);
                }
                CreditCardPopup = true;
            });
        }

        /// <summary>
        /// Both branches write into the checkout information only when the choice differs from what
        /// it already holds, and only then set RefreshCheckout. The modal closes whether or not
        /// anything changed.
        /// </summary>
        public async Task ReturnToCheckOut()
        {

            if (SelectedPaymentMethod == null)
            {
                await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_PaymentMethods_SelectPaymentMethodMessage);
                return;
            }
            var paymentMethodType = SelectedPaymentMethod.PurchaseAvailablePaymentMethod.PaymentMethodType;
            if (paymentMethodType.Equals(Core.Shared.Enums.PaymentMethodType.CreditCard))
            {

                if (SelectedCreditCard == null)
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_PaymentMethods_SelectCreditCardMessage);
                    return;
                }
                // For cards, a change is detected by CardNumber, while the SelectedCreditCard
                // setter compares CardToken. The description shown is the card info, three spaces,
                // then the formatted installments.
                if (_checkoutInformation.SelectedCreditCard is null || !_checkoutInformation.SelectedCreditCard.CardInfo.CardNumber.Equals(SelectedCreditCard.CardInfo.CardNumber))
                {
                    _checkoutInformation.PaymentMethodToShow = SelectedPaymentMethod.PurchaseAvailablePaymentMethod.Name;
                    _checkoutInformation.PaymentMethodDescriptionToShow = SelectedCreditCard.CreditCardInfoSelected + "   " + SelectedCreditCard.CreditCardInstallmentsFormatted;
                    _checkoutInformation.ShowDescriptionPaymentMethod = true;
                    _checkoutInformation.SelectedCreditCard = SelectedCreditCard;
                    _checkoutInformation.SelectedPaymentMethod = SelectedPaymentMethod;
                    _checkoutInformation.RefreshCheckout = true;
                }
                await _navigationService.PopModalAsync();
                return;
            }
            // For methods other than credit card, a change is detected by PaymentMethodType alone,
            // so switching between two methods of the same type writes nothing.
            if (_checkoutInformation.SelectedPaymentMethod is null || !_checkoutInformation.SelectedPaymentMethod.PurchaseAvailablePaymentMethod.PaymentMethodType.Equals(paymentMethodType))
            {
                // Journal-quota methods show their name, a dash, the available label and the
                // formatted available value. Other methods show only the name.
                _checkoutInformation.PaymentMethodToShow = paymentMethodType.Equals(Core.Shared.Enums.PaymentMethodType.QuotasForJournals) ? $"{SelectedPaymentMethod.PurchaseAvailablePaymentMethod.Name} - {AppResources.Checkout_PaymentMethods_Available_Label} {SelectedPaymentMethod.PurchaseAvailablePaymentMethod.AvailableValueFormatted}" : SelectedPaymentMethod.PurchaseAvailablePaymentMethod.Name;
                _checkoutInformation.ShowDescriptionPaymentMethod = false;
                _checkoutInformation.SelectedCreditCard = null;
                _checkoutInformation.SelectedPaymentMethod = SelectedPaymentMethod;
                _checkoutInformation.RefreshCheckout = true;
            }
            await _navigationService.PopModalAsync();
        }

        /// <summary>
        /// The quota check runs before the selection changes. A non-card method clears the chosen
        /// card. The card method also clears it and then refreshes the cards, which opens the
        /// popup.
        /// </summary>
        private async Task SetSelectedPaymentMethodAsync(PaymentMethod selectedPaymentMethod)
        {
            if (!ValidateQuota(selectedPaymentMethod))
            {
                return;
            }
            SelectedPaymentMethod = selectedPaymentMethod;
            if (!selectedPaymentMethod.PurchaseAvailablePaymentMethod.PaymentMethodType.Equals(Core.Shared.Enums.PaymentMethodType.CreditCard))
            {
                SelectedCreditCard = null;
            }
            else if (selectedPaymentMethod.PurchaseAvailablePaymentMethod.PaymentMethodType.Equals(Core.Shared.Enums.PaymentMethodType.CreditCard))
            {
                SelectedCreditCard = null;
                await RefreshCreditCards();
            }

        }
        /// <summary>
        /// Rejects a journal-quota method only when its AvailableValue is strictly below the order
        /// total. An available 100 against a total of 120 shows the alert, clears the selection and
        /// returns false, while 120 against 120 passes.
        /// </summary>
        private bool ValidateQuota(PaymentMethod selectedPaymentMethod)
        {
            if (selectedPaymentMethod.PurchaseAvailablePaymentMethod.PaymentMethodType.Equals(Core.Shared.Enums.PaymentMethodType.QuotasForJournals) && selectedPaymentMethod.PurchaseAvailablePaymentMethod.AvailableValue < _checkoutInformation.TotalOrderValue)
            {
                _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_PaymentMethods_Available_NoAvailableQuotaMessage);
                SelectedPaymentMethod = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Nothing is fetched without a selected address. The query uses the address Id, the
        /// distributor reference code and the order total. A null or empty result shows an error
        /// and keeps the existing list; any other result replaces it.
        /// </summary>
        public async Task GetPaymentMethods()
        {
            await ExcecuteFuncAsync(async () =>
            {
                var address = _checkoutInformation.SelectedAddress;
                if (address == null)
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_SelectAddressValidationMessage);
                    return;
                }
                var paymentMethods = await _paymentMethodsService.GetPaymentMethodsAsync(address.Id, _checkoutInformation.DistributorReferenceCode, _checkoutInformation.TotalOrderValue);
                if (paymentMethods == null || paymentMethods.Count.Equals(0))
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_PaymentMethods_Available_GetPaymentMethodsErrorMessage);
                    return;
                }
                PaymentMethods.Clear();
                PaymentMethods.AddRange(paymentMethods);
            });
        }


        /// <summary>
        /// When a card is chosen, the property change is raised again so bindings pick up the
        /// confirmed card, and then the popup closes. With no card chosen, an alert appears and the
        /// popup stays open.
        /// </summary>
        private async Task SelectCreditCardPopupAsync()
        {

            await ExcecuteFuncAsync(async () =>
            {
                if (SelectedCreditCard != null)
                {
                    OnPropertyChanged(nameof(SelectedCreditCard));
                    CreditCardPopup = false;
                }
                else
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_PaymentMethods_SelectCreditCardMessage);
                }
            });

        }

        #endregion
    }
}
