/*
 * View model for a screen where a customer pays a chosen set of invoices. The invoice list arrives
 * through navigation parameters. Each time the view appears, the view model first finishes any
 * pending web payment, then fetches the customer's positive balance, then recomputes the subtotal
 * and the total (subtotal minus balance, floored at zero). The payment command validates the
 * amounts, asks for confirmation, sends a payment header request and opens a modal web checkout at
 * the URL the service returns. When the checkout view model sends the processed message with a
 * transaction id, a flag is set so the next appearance queries the payment status and pops the
 * modal.
 */
using System.Globalization;
using System.Windows.Input;
using Evmeria.Core.Extensions;
using Evmeria.Core.IoC;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core.Enums;
using Evmeria.Mobile.Core.Interfaces;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Extensions;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Shared.Resources;
using Constants = TalvoDex.Mobile.Services.Constants;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    class MyInvoicesDetailViewModel : PlatformViewModelBase
    {
        private readonly ICustomerCacheService _customerCacheService;
        private readonly ICustomerInvoicePaymentHeaderService _customerInvoicePaymentHeaderService;
        private readonly IPositiveBalanceByCustomerService _positiveBalanceByCustomerService;

        private string _totalFormatted;
        private Guid _paymentInvoiceTransactionId;
        private string _positiveBalanceFormatted;
        private string _subTotalFormatted;
        /// <summary>
        /// Raw balance amount from the balance service. It both reduces the displayed total and is
        /// sent in the payment request. It stays 0 until a successful balance response arrives, and
        /// it keeps its old value when a later query fails.
        /// </summary>
        private decimal _positiveBalance;
        private bool _showPositiveBalance;
        private string _currencyFormat;
        private CultureInfo _culture;

        private ObservableList<CustomerInvoicePaymentDetailDTO> _selectedInvoices = new ObservableList<CustomerInvoicePaymentDetailDTO>();
        public ObservableList<CustomerInvoicePaymentDetailDTO> SelectedInvoices
        {
            get => _selectedInvoices; set => SetProperty(ref _selectedInvoices, value);
        }
        /// <summary>
        /// Set by the messaging subscription and cleared in WebPaymentEndingProcessAsync after the
        /// status query, so the status check runs once per processed checkout.
        /// </summary>
        public bool WebPaymentProcessed { get; private set; }
        public string TotalFormatted { get => _totalFormatted; set => SetProperty(ref _totalFormatted, value); }
        public Guid PaymentInvoiceTransactionId { get => _paymentInvoiceTransactionId; set => SetProperty(ref _paymentInvoiceTransactionId, value); }
        public string PositiveBalanceFormatted { get => _positiveBalanceFormatted; set => SetProperty(ref _positiveBalanceFormatted, value); }
        public string SubTotalFormatted { get => _subTotalFormatted; set => SetProperty(ref _subTotalFormatted, value); }
        public bool ShowPositiveBalance { get => _showPositiveBalance; set => SetProperty(ref _showPositiveBalance, value); }

        public ICommand ProcessToPaymentCommand { get; }
        public MyInvoicesDetailViewModel(ICustomerCacheService customerCacheService,
                ICustomerInvoicePaymentHeaderService customerInvoicePaymentHeaderService,
                IPositiveBalanceByCustomerService positiveBalanceByCustomerService)
        {
            Title = "Pagar Mis Facturas";
            _customerCacheService = customerCacheService;
            _customerInvoicePaymentHeaderService = customerInvoicePaymentHeaderService;
            _positiveBalanceByCustomerService = positiveBalanceByCustomerService;
            // The command delegates to ProcessToPaymentAsync; validation and confirmation happen
            // there, not in the command.
            ProcessToPaymentCommand = new Command(async () => await ProcessToPaymentAsync());

            // The checkout view model reports completion with the header transaction id. Only the
            // flag and id are stored here; the status query itself waits for the next
            // OnViewAppearingAsync.
            MessagingCenter.Subscribe<WebPaymentInvoicesNavigatorViewModel, Guid>(this, Constants.Variables.WebCheckoutProcessed, (sender, arg) => {
                WebPaymentProcessed = true;
                PaymentInvoiceTransactionId = arg;
            });

            // Format and culture are read once at construction, so every later SubTotalFormatted
            // and TotalFormatted uses these values even if the configuration helper changes.
            _currencyFormat = CultureConfigurationHelper.CurrencyFormat;
            _culture = new CultureInfo(CultureConfigurationHelper.CultureSetting.Name);
        }

        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            base.NavigateParameters(navigationParameters);
            // The invoices are copied into a fresh ObservableList, and the whole property is
            // replaced, so bindings see one change instead of one per item.
            var invoices = navigationParameters.GetValue<List<CustomerInvoicePaymentDetailDTO>>(Constants.Variables.SelectedInvoices);
            var observableInvoices = new ObservableList<CustomerInvoicePaymentDetailDTO>();
            foreach (var invoice in invoices)
            {
                observableInvoices.Add(invoice);
            }
            SelectedInvoices = observableInvoices;
        }

        public override async Task OnViewAppearingAsync()
        {
            await base.OnViewAppearingAsync();
            // Order matters: the pending web payment is closed first, and the balance is fetched
            // before SetTotalFormatted, because the total subtracts _positiveBalance.
            await WebPaymentEndingProcessAsync();
            await GetPositiveBalance();
            SetTotalFormatted();
        }

        private async Task GetPositiveBalance()
        {
            await ExcecuteFuncAsync(async () =>
            {
                var customer = _customerCacheService.Get();
                var request = new PositiveBalanceByCustomerRequestDTO
                {
                    PositiveBalanceConsolidated = true,
                    Identification = customer.BasicInformation.Identification
                };

                var response = await _positiveBalanceByCustomerService.GetPositiveBalanceByCustomerAsync(request);

                // A balance is accepted only when the response, its payload and the payload's
                // Successful flag are all present and no errors are flagged.
                if (response is not null
                    && response.Data.HasErrors.Equals(false)
                    && response.Data.Payload is not null
                    && response.Data.Payload.Successful
                    )
                {
                    _positiveBalance = response.Data.Payload.Amount;
                    PositiveBalanceFormatted = response.Data.Payload.AmountFormatted;
                    // The balance row is shown only for a strictly positive amount; zero or
                    // negative keeps it hidden.
                    ShowPositiveBalance = _positiveBalance > 0;
                }
                else if (response is not null && response.Data.Payload is not null)
                {
                    // When a payload exists but is not accepted, its message is shown, combined
                    // with the resource text through the wildcard helper. A null response or
                    // payload shows nothing and leaves the balance untouched.
                    var message = response.Data.Payload.Message
                                .GetUserMessageWithWildcard(AppResources.PositiveBalance_Get_ErrorMessage, 
                                                              Environment.NewLine);

                    await _deviceCommunicatorService.PopupAlertAsync(Title, message);
                }

            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        public async Task ProcessToPaymentAsync()
        {
            // A false result means a validation alert was already shown, so the flow stops without
            // asking for confirmation.
            if ((await ValidateAmountsAsync()).Equals(false))
            {
                return;
            }

            // The payment request is built inside the callback passed with this YesNo alert, so
            // nothing is sent until that callback runs.
            await _deviceCommunicatorService.PopupAlertAsync(Title, $"Se va a realizar el proceso de pago por un valor de {TotalFormatted} ¿Deseas continuar?",
                                                             "Aceptar", "Cancelar", AlertType.YesNo,
            async () =>
            {
                await ExcecuteFuncAsync(async () =>
                {
                    var customer = _customerCacheService.Get();
                    // The whole SelectedInvoices collection becomes the payment detail, and the
                    // same response URL serves both success and failure. The positive balance is
                    // sent as its raw amount, not the capped total shown to the user.
                    var request = new CustomerInvoicePaymentHeaderSaveChangesRequestDTO
                    {
                        Entity = new CustomerInvoicePaymentHeaderDTO
                        {
                            CustomerInvoicePaymentDetail = SelectedInvoices,
                        },
                        SuccessUrl = AppSettingsHelper.PaymentResponseUrl,
                        FailureUrl = AppSettingsHelper.PaymentResponseUrl,
                        PositiveBalance = _positiveBalance
                    };

                    var response = await _customerInvoicePaymentHeaderService.PayBillAsync(request);
                    if (response.IsValidResponse())
                    {
                        // A non-empty InvoicePaymentMessage is used as the checkout URL. It opens
                        // the web checkout modal with the saved header's Id, which the checkout
                        // later returns through the messaging subscription.
                        if (response.Data.Payload.InvoicePaymentMessage.IsNotNullOrEmpty())
                        {
                            await _navigationService.NavigateToModalAsync(ViewNames.WebPaymentInvoicesNavigatorView,
                                               new NavigationParameters { {
                                                                      Constants.Variables.PaymentUrl,
                                                                      response.Data.Payload.InvoicePaymentMessage
                                                                  },
                                                                  {
                                                                      Constants.Variables.PaymentInvoiceTransactionId,
                                                                      response.Data.Payload.Entity.Id
                                                                  },
                                                                  {
                                                                      Constants.Variables.NavigationOptions,
                                                                      NavigationOptions
                                                                  } });
                        }
                        else
                        {
                            // A valid response without a checkout URL shows the service message
                            // and then pops the modal.
                            var message = response.GetUserMessageWithWildcard(string.Empty, Environment.NewLine);
                            await _deviceCommunicatorService.PopupAlertAsync(Title, message);
                            await _navigationService.PopModalAsync();
                        }
                    }
                    else
                    {
                        // An invalid response shows its own message with this fallback text and
                        // leaves the user on the screen to retry.
                        var message = response.GetUserMessageWithWildcard("Algo pasó en el proceso de pago. Intentalo nuevamente." , Environment.NewLine);
                        await _deviceCommunicatorService.PopupAlertAsync(Title, message);
                    }

                }, ExceptionHandlerHelper.HandleConnectionException);
            });
        }

        private async Task WebPaymentEndingProcessAsync()
        {

            // Runs only after a checkout has reported completion; a normal appearance skips the
            // status query.
            if (WebPaymentProcessed.Equals(false)) { return; }

            await ExcecuteFuncAsync(async () =>
            {
                var requestMessage = new CustomerInvoicePaymentHeaderSaveChangesRequestDTO
                {
                    Entity = new CustomerInvoicePaymentHeaderDTO { Id = PaymentInvoiceTransactionId }
                };

                var response = await _customerInvoicePaymentHeaderService.GetPaymentStatusMessageByCustomerInvoicePaymentHeaderAsync(requestMessage);

                // The status text is shown only on an error-free, successful response; in every
                // case that reaches the lines below, the flag is cleared and the modal is popped.
                if (response.Data.HasErrors.Equals(false) && response.Data.Payload.Successful)
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, response.Data.Payload.Entity.PaymentStatusMessage);
                }

                // Clearing the flag before popping keeps later appearances from querying the same
                // transaction again.
                WebPaymentProcessed = false;
                await _navigationService.PopModalAsync();

            }, ExceptionHandlerHelper.HandleConnectionException);

        }

        public void SetTotalFormatted()
        {
            try
            {
                // InvoicePaid is the amount the user chose to pay per invoice, not the invoice
                // balance. Example: payments of 100 and 50 with a balance of 30 give subtotal 150
                // and total 120; with a balance of 200 the total would be -50 and is floored to 0.
                var subTotal = SelectedInvoices.Sum(s => s.InvoicePaid);
                var total = subTotal - _positiveBalance;
                total = total < 0 ? 0 : total;
                SubTotalFormatted = subTotal.ToString(_currencyFormat, _culture);
                TotalFormatted = total.ToString(_currencyFormat, _culture);
            }
            catch (Exception ex)
            {
                // Any exception while summing or formatting goes to the same handler used for
                // connection errors; the formatted values then keep their previous text.
                ExceptionHandlerHelper.HandleConnectionException(ex);
            }
        }

        private async Task<bool> ValidateAmountsAsync()
        {
            // Starts false and becomes true only when every check passes, so an exception caught
            // inside ExcecuteFuncAsync also yields false.
            var isAmmountsOk = false;

            await ExcecuteFuncAsync(async () =>
            {
                // The sum check comes first. Example: payments of 100 and -20 sum to 80 and pass
                // it, but the per-invoice zero check below still rejects them.
                if (SelectedInvoices.Sum(s => s.InvoicePaid) <= 0)
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, "El valor a pagar debe ser mayor a (0).");
                    return;
                }

                var isThereAnInvoicePaidGreaterBalance = SelectedInvoices.Where(x => x.InvoicePaid > x.InvoiceBalance).Any();
                var isThereAnInvoicePaidToZero = SelectedInvoices.Where(x => x.InvoicePaid <= 0).Any();

                // The over-balance check runs before the zero check, so when both fail only the
                // over-balance message is shown.
                if (isThereAnInvoicePaidGreaterBalance)
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, "El valor a pagar de la factura no puede ser mayor al saldo.");
                    return;
                }

                if (isThereAnInvoicePaidToZero)
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, "El valor a pagar de cada factura debe ser mayor a (0).");
                    return;
                }

                isAmmountsOk = true;

            }, ExceptionHandlerHelper.HandleConnectionException);

            return isAmmountsOk;
        }

    }
}
