/*
 * Shows the checkout summary after payment and then returns to the main view on a one-second
 * countdown. NavigateParameters supplies the checkout collection. On appearing, the status of each
 * order fills the empty-cart info, then after one second a dispatcher timer starts advancing
 * Progress. CloseView stops the timer, clears the gift-bonus Loaded flag and makes MainView the
 * root page. It runs when the countdown ends or through CloseViewCommand.
 */
using Evmeria.Mobile.Core;
using TalvoDex.Core.Shared.Enums;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Shared.Resources;
using System.Windows.Input;
using TalvoDex.Mobile.Services.Constants;
using Evmeria.Core.Mvvm;
using Application = Microsoft.Maui.Controls.Application;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    internal class PaymentEndingViewModel : PlatformViewModelBase
    {
        private readonly ICustomerGiftBonusService _customerGiftBonusService;
        /// <summary>
        /// Created in OnViewAppearingAsync and stopped in CloseView.
        /// </summary>
        private IDispatcherTimer _timer;
        private CheckoutInformationUICollection _checkoutCollection = new CheckoutInformationUICollection();
        /// <summary>
        /// Counts timer ticks from 0 up to 10.
        /// </summary>
        private int _progress;

        public PaymentEndingViewModel(ICustomerGiftBonusService customerGiftBonusService)
        {
            _customerGiftBonusService = customerGiftBonusService;

            Title = AppResources.Checkout_Resume_Title;
            CloseViewCommand = new Command(CloseView);
        }

        public CheckoutInformationUICollection CheckoutCollection
        {
            get => _checkoutCollection;
            set => SetProperty(ref _checkoutCollection, value);
        }

        public EmptyCartInfoUI EmptyCartInfo { get; } = new EmptyCartInfoUI();

        public int Progress
        {
            get => _progress;
            set => SetProperty(ref _progress, value);
        }

        public ICommand CloseViewCommand { get; }

        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            CheckoutCollection = navigationParameters.GetValue<CheckoutInformationUICollection>(Variables.OrderProcessed);
        }

        public override async Task OnViewAppearingAsync()
        {
            await base.OnViewAppearingAsync();
            // One status per checkout entry, in collection order, feeds SetOrderProcessed.
            var orderStatus = CheckoutCollection.Select(c => c.OrderStatus).ToList();
            EmptyCartExtensions.SetOrderProcessed(EmptyCartInfo, orderStatus);
            await Task.Delay(1000);
            _timer = Application.Current.Dispatcher.CreateTimer();
            _timer.Interval = TimeSpan.FromSeconds(1);
            // Progress starts at 0. Ticks 1 to 10 raise it to 10, and tick 11 sees 10 and closes.
            // That is about 11 seconds after the timer starts.
            _timer.Tick += (s, e) =>
            {
                if(Progress == 10)
                {
                    CloseView();
                }
                else
                {
                    Progress++;
                }
            };
            _timer.Start();
        }

        private void CloseView()
        {
            ExcecuteFunc(() =>
            {
                _timer.Stop();
                _customerGiftBonusService.Loaded = false;
                // Resets the navigation root to MainView instead of popping back, so the payment
                // screens are not returned to.
                _navigationService.SetRootPage(ViewNames.MainView, true);
            }, null);
        }
    }
}
