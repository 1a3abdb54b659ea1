/*
 * Backs the in-app web checkout page. Navigation supplies the payment address, and the page
 * reports where it has gone into NavigatedUrl. Refresh reloads the right address, and closing asks
 * the user to confirm, records the close for analytics, then pops the modal.
 */
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using Evmeria.Mobile.Core;
using System.Windows.Input;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Shared.Resources;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;

namespace TalvoDex.Mobile.Shared.ViewModels;

public class WebPaymentNavigatorViewModel : MobileViewModelBase
{
    private string _paymentUrl;
    private bool _isRefreshing;
    /// <summary>
    /// Starts empty so RefreshPage can compare it before the page has reported any address.
    /// </summary>
    private string _navigatedUrl = string.Empty;

    private readonly IApplicationMonitoringService _applicationMonitoringService;

    public ICommand CloseModalViewCommand { get; }
    public ICommand RefreshPageCommand { get; }

    public WebPaymentNavigatorViewModel(IApplicationMonitoringService applicationMonitoringService) : base()
    {
        Title = AppResources.Checkout_Title;

        _applicationMonitoringService = applicationMonitoringService;

        // Only the alert's accept action tracks the checkout close with this view's name and pops
        // the modal; cancel does neither.
        CloseModalViewCommand = new Command(() =>
        {
            ExcecuteFunc(() =>
            {
                _deviceCommunicatorService.PopupAlertAsync(Title, AppResources.Checkout_WebCheckoutCloseViewMessage, AppResources.AlertButtons_OkButton, AppResources.AlertButtons_CancelButton, Evmeria.Mobile.Core.Enums.AlertType.Action, () =>
                {
                    _applicationMonitoringService.TrackCheckout(new AnalyticsParameters()
                    {
                        { "closed_view", ViewNames.WebPaymentNavigatorView }
                    });
                    _navigationService.PopModalAsync();
                });
            });
        });
        RefreshPageCommand = new Command(RefreshPage);
    }

    /// <summary>
    /// Reads only the payment address; assigning it to PaymentUrl notifies bindings.
    /// </summary>
    public override void NavigateParameters(INavigationParameters navigationParameters)
    {
        string paymentUrl = navigationParameters.GetValue<string>(Variables.PaymentUrl);
        PaymentUrl = paymentUrl;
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

    public string NavigatedUrl
    {
        get => _navigatedUrl;
        set => SetProperty(ref _navigatedUrl, value);
    }
}
