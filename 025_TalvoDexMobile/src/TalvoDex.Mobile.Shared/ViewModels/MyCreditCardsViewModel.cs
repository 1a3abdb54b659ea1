/*
 * Shows the customer's saved credit cards and lets the user add or delete them. Each time the view
 * appears, it first refreshes the cards through the customer cache and then sets the empty-list
 * title and message. These texts come from a cached client message, or from the Spanish fallback
 * constants when none is cached. Adding a card opens the payment service's tokenization view. The
 * new card comes back through the OnCardAdded event subscribed in the constructor. Deleting a card
 * asks for confirmation, calls the customer service, refreshes the cache and removes the card from
 * the list.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using Evmeria.Mobile.Core.Entity;
using Controls.UserDialogs.Maui;
using TalvoDex.Core.DTO;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Shared.Models.Payments;
using OnlinePayments.Core.DTO.CreditCard;
using System.Windows.Input;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class MyCreditCardsViewModel: MobileViewModelBase
    {
        readonly IPaymentService _paymentService;
        readonly ICustomerService _customerService;
        readonly ICustomerCacheService _customerCacheService;
        readonly IClientMessageCacheService _clientMessageCacheService;
        readonly ICustomerActiveInformationService _customerActiveInformationService;
        /// <summary>
        /// Read once from the cache in the constructor. Its Cards fill the list, and its
        /// BasicInformation.Email is compared with the email that arrives when a card is added.
        /// </summary>
        public CustomerActiveInformationDTO Customer { get; set; }
        public ObservableList<CreditCardItemResponseDTO> Cards { get; } = new ObservableList<CreditCardItemResponseDTO>();
        CreditCardItemResponseDTO _selectedCard;
        public CreditCardItemResponseDTO SelectedCard
        {
            get => _selectedCard;
            set => SetProperty(ref _selectedCard, value);
        }
        /// <summary>
        /// Marks the empty state. It is reset to false at the start of each load and set to true
        /// when a cache refresh reports false.
        /// </summary>
        bool _creditCardNotFound; 
        public bool CreditCardNotFound
        {
            get => _creditCardNotFound;
            set => SetProperty(ref _creditCardNotFound, value);
        }
        string _titleMessage;
        public string TitleMessage
        {
            get => _titleMessage;
            set => SetProperty(ref _titleMessage, value);
        }
        string _messageCardNotFound;
        public string MessageCardNotFound
        {
            get => _messageCardNotFound;
            set => SetProperty(ref _messageCardNotFound, value);
        }
        /// <summary>
        /// Key used to look up the empty-list messages in the client message cache. The two
        /// constants below are the texts used when that lookup returns nothing.
        /// </summary>
        public const string EmptyCardList = "EmptyCardList";
        public const string EmptyCardTitleMessage = "!No hay tarjetas registradas¡";
        public const string EmptyCardMessageCardNotFound = "Por favor ingresa una.";

        public MyCreditCardsViewModel(IPaymentService paymentService,
                                    ICustomerService customerService,
                                    ICustomerCacheService customerCacheService,
                                    IClientMessageCacheService clientMessageCacheService,
                                    ICustomerActiveInformationService customerActiveInformationService)
        {
            Title = "Mis Tarjetas";
            _paymentService = paymentService;
            _customerService = customerService;
            _customerCacheService = customerCacheService;
            _clientMessageCacheService = clientMessageCacheService;
            _customerActiveInformationService = customerActiveInformationService;

            AddCardCommand = new Command(async () =>
            {
                await AddCard();
            });

            DeleteCardCommand = new Command<CreditCardItemResponseDTO>(async (card) =>
            {
                await DeleteCard(card);
            });

            Customer = _customerCacheService.Get();

            // A card added in the tokenization view reaches this list only through this event, not
            // through the await in AddCard.
            _paymentService.OnCardAdded += PaymentsViewService_OnCardAdded;
        }

        public override async Task OnViewAppearingAsync()
        {
            // Cards load before the messages, so the empty-state flag is already set when its
            // texts are filled in.
            await LoadCreditCardsAsync();
            await GetClientMessageCardsEmtpy();
        }

        public async Task GetClientMessageCardsEmtpy()
        {
            await ExcecuteFuncAsync(async () =>
            {
                var responseMessages = _clientMessageCacheService.Get(EmptyCardList);

                // Only the first cached message is used, even when several are stored under the
                // key.
                if (responseMessages.Count() > 0)
                {
                    var firstMessage = responseMessages.FirstOrDefault();
                    TitleMessage = firstMessage.Title;
                    MessageCardNotFound = firstMessage.Message;                   
                }
                else
                {
                    TitleMessage = EmptyCardTitleMessage;
                    MessageCardNotFound = EmptyCardMessageCardNotFound;
                }
                               
            });                       
        }
        public async Task LoadCreditCardsAsync()
        {
            // Cleared before refreshing, so a failure flagged on an earlier appearance does not
            // keep the empty state showing after a successful load.
            CreditCardNotFound = false;
            // Connection errors from the refresh go to
            // ExceptionHandlerHelper.HandleConnectionException.
            await ExcecuteFuncAsync(async () =>
            {
                // The refresh returns only a success flag. On false, the list is emptied and the
                // empty state is shown.
                var responseCreditCard = await _customerCacheService.RefreshCreditCardsAsync();
                if (!responseCreditCard)
                {
                    CreditCardNotFound = true;
                    Cards.Clear();
                    return;

                }

                Cards.Clear();
                // The list is rebuilt from the Customer object captured in the constructor, not
                // from the refresh result. Clearing it first keeps repeated appearances from
                // duplicating cards.
                Cards.AddRange(Customer.Cards);

            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        #region commands

        public ICommand AddCardCommand { get; }
        async Task AddCard()
        {
            await ExcecuteFuncAsync(async () =>
            {
                // The await covers only showing the view. The card itself comes back through
                // PaymentsViewService_OnCardAdded.
                await _paymentService.DisplayCardTokenizationViewAsync();
            });
        }

        public ICommand DeleteCardCommand { get; }
        async Task DeleteCard(CreditCardItemResponseDTO creditCardItemResponseDTO)
        {
            // Deletion runs only in the accept callback. CardNumber holds the last four digits
            // when the card was added through the event handler below.
            await _deviceCommunicatorService.PopupAlertAsync(Title,
                $"Quieres eliminar tu tarjeta terminada en {creditCardItemResponseDTO.CardNumber}?",
                "Aceptar",
                "Cancelar",
                Evmeria.Mobile.Core.Enums.AlertType.Confirm,
                acceptCallback: async () =>
                {
                    // The IsProcessing setter and getter are passed in, so the wrapper can mark
                    // and check the busy state around the deletion.
                    await ExcecuteFuncAsync(async () =>
                    {
                        UserDialogs.Instance.ShowLoading("Estamos procesando la solicitud");
                        string messageDialog;
                        var requestData = new DeleteCreditCardRequestDTO()
                        {
                            CreditCardToken = creditCardItemResponseDTO.CardToken
                        };
                        var response = await _customerService.DeleteCreditCardAsync(requestData);
                        // The success text is the default and is replaced when the response is
                        // null or not successful.
                        messageDialog = "Tu tarjeta fue eliminada satisfactoriamente.";
                        if (response is null || !response.Success)
                        {
                            messageDialog = "Ocurrió un error al eliminar tu tarjeta, por favor inténtalo nuevamente.";
                        }
                        else
                        {
                            // A false refresh after a successful delete sets the empty state, but
                            // the card is still removed locally.
                            if (!await _customerCacheService.RefreshCreditCardsAsync())
                                CreditCardNotFound = true;

                            // Removes the same instance the command received from the list.
                            Cards.Remove(creditCardItemResponseDTO);
                        }

                        UserDialogs.Instance.HideHud();
                        await _deviceCommunicatorService.PopupAlertAsync(Title, messageDialog);
                    },
                    isProcessing => IsProcessing = isProcessing,
                    () => IsProcessing);

                    // Hides the loading indicator a second time, which covers the case where the
                    // inner function stops before its own HideHud call.
                    UserDialogs.Instance.HideHud();
                });
        }

        #endregion

        #region Eventos

        private void PaymentsViewService_OnCardAdded(object sender, CardAddedArgs cardAddedArgs)
        {
            // The handler returns void, so the task is discarded and whoever raises the event does
            // not wait for it.
            _ = ExcecuteFuncAsync(async () =>
            {
                // The email is updated only when the event carries a non-empty email that differs
                // from the customer's current one. The local object is changed first, then the
                // server is updated.
                if (!cardAddedArgs.UserEmail.IsNullOrEmpty() && Customer.BasicInformation.Email != cardAddedArgs.UserEmail)
                {
                    Customer.BasicInformation.Email = cardAddedArgs.UserEmail;
                    await _customerActiveInformationService.UpdateContactMeansAsync(new CustomerActiveInformationContactMeansSaveChangesRequestDTO 
                    {
                        Email = cardAddedArgs.UserEmail
                    });
                    OnPropertyChanged("Email");
                }

                // LastFour is stored in CardNumber and Brand in CardType. The card is appended
                // without reloading the list.
                var newCard = new CreditCardItemResponseDTO
                {
                    CardBin = cardAddedArgs.Bin,
                    CardToken = cardAddedArgs.CardToken,
                    CardType = cardAddedArgs.Brand,
                    CardNumber = cardAddedArgs.LastFour,
                    CardHolderName = cardAddedArgs.HolderName
                };
                Cards.Add(newCard);
            });
        }
        #endregion
    }
}
