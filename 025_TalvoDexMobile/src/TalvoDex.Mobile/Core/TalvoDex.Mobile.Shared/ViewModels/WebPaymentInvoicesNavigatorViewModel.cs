/*
 * Backs an in-app web page for paying invoices. Navigation supplies the payment address and an
 * invoice transaction id, and the page reports where it has gone into NavigatedUrl. Refresh
 * reloads the right address, and closing asks the user to confirm first.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using System.Windows.Input;
using TalvoDex.Mobile.Services.Constants;


namespace TalvoDex.Mobile.Shared.ViewModels;

public class WebPaymentInvoicesNavigatorViewModel : PlatformViewModelBase
{
    private string _paymentUrl;
    private bool _isRefreshing;
    private Guid _paymentInvoiceTransactionId;

    /// <summary>
    /// Starts empty so RefreshPage can compare it before the page has reported any address.
    /// </summary>
    private string _navigatedUrl = string.Empty;

    public ICommand CloseModalViewCommand { get; }
    public ICommand RefreshPageCommand { get; }

    public WebPaymentInvoicesNavigatorViewModel() : base()
    {
        Title = "Pagar Mis Facturas";

        // The modal is popped only from the alert's accept action; cancelling leaves the payment
        // page open.
        CloseModalViewCommand = new Command(() =>
        {
            ExcecuteFunc(() =>
            {
                _deviceCommunicatorService.PopupAlertAsync(Title, "Tu factura está en proceso de pago y al cerrar esta página puedes peder la información, deseas continuar?", "Aceptar", "Cancelar", Evmeria.Mobile.Core.Enums.AlertType.Action, () =>
                {
                    _navigationService.PopModalAsync();
                });
            });
        });
        RefreshPageCommand = new Command(RefreshPage);
    }

    public override void NavigateParameters(INavigationParameters navigationParameters)
    {
        base.NavigateParameters(navigationParameters);

        string paymentUrl = navigationParameters.GetValue<string>(Variables.PaymentUrl);
        PaymentUrl = paymentUrl;

        
        // Stored on PaymentInvoiceTransactionId for binding; nothing in this class reads it back.
        Guid paymentInvoiceTransactionId = navigationParameters.GetValue<Guid>(Variables.PaymentInvoiceTransactionId);
        PaymentInvoiceTransactionId = paymentInvoiceTransactionId;
    }

    public override Task OnViewAppearingAsync()
    {
        return base.OnViewAppearingAsync();
    }

    /// <summary>
    /// If the page is still on the original address, the PaymentUrl change is raised again so
    /// bindings reload it. If the page has moved, PaymentUrl takes the new address: PaymentUrl A
    /// with NavigatedUrl B gives PaymentUrl B. If nothing was reported, only IsRefreshing is
    /// cleared.
    /// </summary>
    private void RefreshPage()
    {
        if (NavigatedUrl.Equals(PaymentUrl))
        {
            OnPropertyChanged(nameof(PaymentUrl));
        }
        else
        {
            if (!NavigatedUrl.IsNullOrEmpty())
            {
                PaymentUrl = NavigatedUrl;
            }
            else
            {
                IsRefreshing = false;
            }
        }
    }

    public string PaymentUrl
    {
        get => _paymentUrl;
        set => SetProperty(ref _paymentUrl, value);
    }

    public bool IsRefreshing
    {
        get => _isRefreshing;
        set => SetProperty(ref _isRefreshing, value);
    }

    public Guid PaymentInvoiceTransactionId
    {
        get => _paymentInvoiceTransactionId;
        set => SetProperty(ref _paymentInvoiceTransactionId, value);
    }

    public string NavigatedUrl
    {
        get => _navigatedUrl;
        set => SetProperty(ref _navigatedUrl, value);
    }
}
