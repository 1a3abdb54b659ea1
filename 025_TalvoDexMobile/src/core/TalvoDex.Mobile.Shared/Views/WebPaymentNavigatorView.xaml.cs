/*
 * Code-behind for a payment web page that feeds the WebView's navigation events to its view model
 * and watches for the configured payment response URL. Each finished load clears the refreshing
 * flag and reports the URL, except for the first load when it succeeds. When a load starts on the
 * response URL, the page sends WebCheckoutProcessed, closes the modal and stops that load.
 */
using Evmeria.Core.IoC;
using Evmeria.Mobile.Core;
using ContentPage = Evmeria.Mobile.Core.ContentPage;
using Evmeria.Mobile.Core.Interfaces;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Shared.ViewModels;

namespace TalvoDex.Mobile.Shared.Views
{
    public partial class WebPaymentNavigatorView : ContentPage
    {
        /// <summary>
        /// Becomes true after the first Navigated event, so only that first successful load goes
        /// unreported.
        /// </summary>
        bool initialized = false;
        public WebPaymentNavigatorView()
        {
            InitializeComponent();
        }

        private void WebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            var viewModel = GetViewModel<WebPaymentNavigatorViewModel>();
            viewModel.IsRefreshing = false;

            if (initialized || e.Result != WebNavigationResult.Success)
            {
                viewModel.NavigatedUrl = e.Url;
            }
            initialized = true;
        }

        private void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // Both URLs are lowercased, so the prefix match ignores case.
            var urlToAnalyze = e.Url.ToLower();
            var checkoutResponseUrl = AppSettingsHelper.PaymentResponseUrl.ToLower();
            if (urlToAnalyze.StartsWith(checkoutResponseUrl))
            {
                var currentViewModel = GetViewModel<WebPaymentNavigatorViewModel>();
                MessagingCenter.Send(currentViewModel, Variables.WebCheckoutProcessed);
                DependencyLocator.GetInstance<INavigationService>().PopModalAsync();
                // Cancelling keeps the WebView from loading the response URL itself.
                e.Cancel = true;
            }
        }
    }
}
