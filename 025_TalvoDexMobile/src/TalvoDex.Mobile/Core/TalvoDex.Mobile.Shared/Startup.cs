/*
 * Connects app-wide event handlers. A connectivity change opens or closes a modal view, and a
 * customer address change reports the current user to the monitoring service. Init must run before
 * these events matter, and each extra call subscribes the handlers again. Each handler resolves
 * its services from the dependency locator when it runs.
 */
using Evmeria.Core.Api;
using Evmeria.Core.FrontOffice.Interfaces;
using Evmeria.Core.IoC;
using Evmeria.Core.Shared;
using Evmeria.Mobile.Core.Interfaces;
using FFImageLoading;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Networking;
using TalvoDex.Mobile.Services;
using TalvoDex.Mobile.Services.Helpers;
using TalvoDex.Mobile.Shared.Helpers;

namespace TalvoDex.Mobile.Shared
{

    public static class Startup
    {
        public static void Init()
        {
            CustomerHelper.AddressChanged += CustomerHelper_AddressChanged;
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
            PushNotificationHelper.Init();
        }

        /// <summary>
        /// NetworkAccess.None shows the connectivity view modally. Internet or ConstrainedInternet
        /// pops a modal. Local and Unknown leave navigation unchanged.
        /// </summary>
        private static async void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            INavigationService navigationService = DependencyLocator.GetInstance<INavigationService>();
            if (e.NetworkAccess == NetworkAccess.None)
            {
                await navigationService.NavigateToModalAsync(Resources.ViewNames.ConnectivityView, false);
            }
            else if (e.NetworkAccess == NetworkAccess.Internet || e.NetworkAccess == NetworkAccess.ConstrainedInternet)
            {
                await navigationService.PopModalAsync();
            }
        }

        private static async void CustomerHelper_AddressChanged(AddressChangedArgs addressChangedArgs)
        {
            await TrackUserAsync();
        }

        /// <summary>
        /// Combines the cached customer, the account and the branch office into one TrackUser call.
        /// Any exception is sent to Crashes, tagged with the method name under the Startup key, so
        /// it never escapes the async void caller.
        /// </summary>
        static async Task TrackUserAsync()
        {
            try
            {
                var securityService = DependencyLocator.GetInstance<ISecurityService>();
                var applicationMonitoringService = DependencyLocator.GetInstance<IApplicationMonitoringService>();
                var customerCacheService = DependencyLocator.GetInstance<ICustomerCacheService>();
                var customer = customerCacheService.Get();
                var account = await securityService.GetAccountAsync();
                var branchOffice = await CustomerHelper.GetBranchOfficeAsync();
                applicationMonitoringService.TrackUser(account, customer, branchOffice);
            }
            catch (Exception ex)
            {
                var parameters = new Parameters();
                parameters.Add(nameof(Startup), "TrackUserAsync");
                Crashes.TrackError(ex, parameters);
            }
        }
    }
}
