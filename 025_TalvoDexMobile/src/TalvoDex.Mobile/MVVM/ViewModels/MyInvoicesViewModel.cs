/*
 * Loads the cached customer's open invoices and forwards a chosen, unblocked subset to the invoice
 * detail screen. Each time the view appears, the selected count is reset and LoadInvoicesAsync
 * asks the invoice service for invoices by the customer's identification. It rebuilds Invoices
 * with blocked invoices first and sets the empty-state and pending-payment flags.
 * ProcessToResumenPaymentAsync validates the selection it is given and opens the detail view
 * modally with a copy of that selection. Both methods run their work inside ExcecuteFuncAsync with
 * the connection exception handler.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core.Enums;
using Evmeria.Mobile.Core.Interfaces;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Entity;
using TalvoDex.Core.FrontOffice.Interfaces;
using TalvoDex.Mobile.Shared.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Shared.Resources;
using Constants = TalvoDex.Mobile.Services.Constants;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    class MyInvoicesViewModel : PlatformViewModelBase
    {
        private readonly ICustomerCacheService _customerCacheService;
        private readonly ICustomerInvoicePaymentDetailService _customerInvoicePaymentDetailService;
        private ObservableList<CustomerInvoicePaymentDetailDTO> _invoices = new ObservableList<CustomerInvoicePaymentDetailDTO>();
        /// <summary>
        /// Reset to 0 on each appearance; no other code in this class changes it.
        /// </summary>
        private int _totalInvoiceSelected;
        private string _invoicesNotFoundText;
        private bool _showInvoicesNotFoundText;
        private bool _showPendingInvoicesMessage;

        public ObservableList<CustomerInvoicePaymentDetailDTO> Invoices
        {
            get => _invoices; set => SetProperty(ref _invoices, value);
        }
        public int TotalInvoiceSelected
        {
            get => _totalInvoiceSelected; set => SetProperty(ref _totalInvoiceSelected, value);
        }
        public string InvoicesNotFoundText
        {
            get => _invoicesNotFoundText; set => SetProperty(ref _invoicesNotFoundText, value);
        }
        public bool ShowInvoicesNotFoundText
        {
            get => _showInvoicesNotFoundText; set => SetProperty(ref _showInvoicesNotFoundText, value);
        }
        public bool ShowPendingInvoicesMessage
        {
            get => _showPendingInvoicesMessage; set => SetProperty(ref _showPendingInvoicesMessage, value);
        }

        public MyInvoicesViewModel(ICustomerCacheService customerCacheService,
                                   ICustomerInvoicePaymentDetailService customerInvoicePaymentDetailService)
        {
            Title = "Pagar Mis Facturas";
            _customerCacheService = customerCacheService;
            _customerInvoicePaymentDetailService = customerInvoicePaymentDetailService;
        }

        public override async Task OnViewAppearingAsync()
        {
            await base.OnViewAppearingAsync();
            // Cleared before the reload so a count from an earlier visit does not carry over.
            TotalInvoiceSelected = 0;
            await LoadInvoicesAsync();
        }

        public async Task LoadInvoicesAsync()
        {
            await ExcecuteFuncAsync(async () =>
            {
                // The customer's identification is the only value sent in the request.
                var customer = _customerCacheService.Get();
                var request = new OpenInvoiceCustomerRequestDTO
                {
                    Identification = customer.BasicInformation.Identification
                };

                var response = await _customerInvoicePaymentDetailService.GetAllCustomerInvoiceByIdentificationAsync(request);

                // Any one of these aborts the load: no payload, errors flagged, or an unsuccessful
                // payload. When the payload is null, the alert gets a null message. Invoices and
                // the flags keep their previous values.
                if (response.Data.Payload is null
                    || response.Data.HasErrors
                    || response.Data.Payload.Successful.Equals(false)
                    )
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, response.Data.Payload?.Message);
                    return;
                }

                // For booleans true sorts above false, so blocked invoices come first. The sort is
                // stable, so service order holds within each group: [A open, B blocked, C open]
                // becomes [B, A, C].
                var invoicesPayment = response.Data.Payload.EntityCollection.OrderByDescending(i => i.InvoiceBlocked);
                var observableInvoicePayment = new ObservableList<CustomerInvoicePaymentDetailDTO>();

                foreach (var invoicePayment in invoicesPayment)
                {
                    observableInvoicePayment.Add(invoicePayment);
                }

                // The collection is replaced through the property setter rather than edited in
                // place, so the property itself receives the new list.
                Invoices = observableInvoicePayment;

                if (Invoices.Count > 0)
                {
                    ShowInvoicesNotFoundText = false;
                    InvoicesNotFoundText = string.Empty;

                    // The pending-validation message appears when at least one loaded invoice is
                    // blocked.
                    if (Invoices.Where(i => i.InvoiceBlocked).Any())
                    {
                        ShowPendingInvoicesMessage = true;
                    }
                    else
                    {
                        ShowPendingInvoicesMessage = false;
                    }

                }
                else
                {
                    ShowInvoicesNotFoundText = true;
                    // The empty-state text names the identification that was queried.
                    InvoicesNotFoundText = $"No se encontraron facturas pendientes para la identificación: {customer.BasicInformation.Identification}.";

                }

            }, ExceptionHandlerHelper.HandleConnectionException);
        }

        /// <summary>
        /// Takes the invoices selected in the view. Nothing is navigated unless the selection is
        /// non-empty and contains no blocked invoice.
        /// </summary>
        public async Task ProcessToResumenPaymentAsync(List<CustomerInvoicePaymentDetailDTO> invoices)
        {
            await ExcecuteFuncAsync(async () =>
            {
                // An empty selection only shows an alert and returns.
                if (invoices.Count.Equals(0))
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, "Debes seleccionar una factura para continuar.");
                    return;
                }

                // One blocked invoice rejects the whole selection: three selected with one blocked
                // gives the alert and no navigation.
                if (invoices.Where(i => i.InvoiceBlocked).Any())
                {
                    await _deviceCommunicatorService.PopupAlertAsync(Title, "Una o algunas facturas seleccionadas se encuentran en proceso de validación de pago.");
                    return;
                }

                // A new list is passed, so later changes to the caller's list do not alter what
                // the detail view receives.
                var selectedInvoices = new List<CustomerInvoicePaymentDetailDTO>(invoices);

                // The selection and the current NavigationOptions are passed under keys from
                // Constants.Variables, and the detail view reads them by those keys.
                await _navigationService.NavigateToModalAsync(ViewNames.MyInvoicesDetailView,
                                                  new NavigationParameters { {
                                                                         Constants.Variables.SelectedInvoices,
                                                                         selectedInvoices
                                                                     },
                                                                     {
                                                                         Constants.Variables.NavigationOptions,
                                                                         NavigationOptions
                                                                     } } );

            }, ExceptionHandlerHelper.HandleConnectionException);
        }
    }
}
