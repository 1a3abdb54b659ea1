/*
 * Relays the embedded web page's navigation to the invoices payment view model. Each finished
 * navigation stops the view model's refreshing and records the URL. A navigation to the payment
 * answer URL instead sends the view model's transaction id as WebCheckoutProcessed, closes the
 * modal page and cancels the load.
 */
using Evmeria.Core.IoC;
using ContentPage = Evmeria.Mobile.Core.ContentPage;
using Evmeria.Mobile.Core.Interfaces;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views
{
    /// <summary>Written for the build: as WebPaymentNavigatorView, the payment's answer URL tells the invoices' view model which payment ended.</summary>
    public partial class WebPaymentInvoicesNavigatorView : ContentPage
    {
        public WebPaymentInvoicesNavigatorView()
        {
            InitializeComponent();
        }

        private void WebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            var viewModel = GetViewModel<WebPaymentInvoicesNavigatorViewModel>();
            viewModel.IsRefreshing = false;
            viewModel.NavigatedUrl = e.Url;
        }

        private void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // Both URLs are lowered, so the prefix match ignores case.
            if (e.Url.ToLower().StartsWith(AppSettingsHelper.PaymentResponseUrl.ToLower()))
            {
                var viewModel = GetViewModel<WebPaymentInvoicesNavigatorViewModel>();
                MessagingCenter.Send(viewModel, Variables.WebCheckoutProcessed, viewModel.PaymentInvoiceTransactionId);
                DependencyLocator.GetInstance<INavigationService>().PopModalAsync();
                // Cancelling keeps the web view from loading the answer URL itself.
                e.Cancel = true;
            }
        }
    }
}
