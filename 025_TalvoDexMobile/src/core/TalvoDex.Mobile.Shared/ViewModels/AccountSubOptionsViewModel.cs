/*
 * Lists the sub-options of the account option passed in through navigation and sends a chosen
 * option either to a web page or to another app view. NavigateParameters takes the title from that
 * option, OnViewAppearingAsync fills the list, and ShowPageCommand hands the tapped option to
 * NavigateToOptionView. That method checks the option's target name: a name starting with "http"
 * is opened through the web helper. Any other name is navigated to as a view, modal or not, with
 * the current NavigationOptions passed along.
 */
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.IoC;
using Evmeria.Core.Mvvm;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Constants;
using TalvoDex.Mobile.Shared.Helpers;
using System.Windows.Input;

namespace TalvoDex.Mobile.Shared.ViewModels
{
    class AccountSubOptionsViewModel : SecureViewModelBase
    {
        public ICommand ShowPageCommand { get; }

        public AccountOptionCollection SubAccountOptions { get; set; } = new AccountOptionCollection();

        public AccountSubOptionsViewModel(ISecurityService securityService, IApplicationMonitoringService applicationMonitoringService, ICustomerCacheService customerCacheService)
            : base(securityService, applicationMonitoringService, customerCacheService)
        {
            // The command takes the tapped AccountOption as its parameter and waits for the
            // navigation to finish.
            ShowPageCommand = new Command<AccountOption>(async (selectedOption) => await NavigateToOptionView(selectedOption).ConfigureAwait(false));
        }

        public override void NavigateParameters(INavigationParameters navigationParameters)
        {
            base.NavigateParameters(navigationParameters);
            // The null-conditional leaves Title null when no AccountOption came with the
            // navigation parameters.
            Title = NavigationOptions.AccountOption?.SubOptionTitle;
        }

        public override Task OnViewAppearingAsync()
        {
            // Filling only an empty list keeps the options from being added again each time the
            // view reappears.
            if (SubAccountOptions.Count.Equals(0))
            {
                SubAccountOptions.AddRange(NavigationOptions.AccountOption?.SubOptions);
            }

            return base.OnViewAppearingAsync();
        }

        private Task NavigateToOptionView(AccountOption accountOption)
        {
            return ExcecuteFuncAsync(async () =>
            {
                if (accountOption.NavigateToViewName.StartsWith("http", StringComparison.InvariantCultureIgnoreCase))
                {
                    await WebNavigationHelper.NavigateToAsync(string.Format(accountOption.NavigateToViewName));
                }
                else
                {
                    // The same NavigationOptions is passed on, so the target view gets the same
                    // context this view received.
                    var optionNavigationParameters = new NavigationParameters
                    {
                        { Variables.NavigationOptions, NavigationOptions }
                    };

                    if (accountOption.IsModal)
                    {
                        await _navigationService.NavigateToModalAsync(accountOption.NavigateToViewName, optionNavigationParameters);
                    }
                    else
                    {
                        await _navigationService.NavigateToAsync(accountOption.NavigateToViewName, optionNavigationParameters);
                    }
                }
            });
        }
    }
}
