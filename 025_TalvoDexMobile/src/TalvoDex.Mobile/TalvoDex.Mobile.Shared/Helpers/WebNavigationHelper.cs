/*
 * Opens web content from the app. NavigateToChatViewAsync records a chat_help analytics event that
 * names the calling view, then opens the configured chat URL through NavigateToAsync.
 * NavigateToAsync launches the system-preferred browser with its title hidden, the app's primary
 * color on the toolbar and white controls.
 */
using Evmeria.Core.IoC;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources.Helpers;
using TalvoDex.Mobile.Services;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;
using System;
using System.Threading.Tasks;

namespace TalvoDex.Mobile.Shared.Helpers
{
    internal static class WebNavigationHelper
    {
        private static readonly IApplicationMonitoringService _applicationMonitoringService;

        /// <summary>
        /// Runs once, on first use of the class, so IApplicationMonitoringService must already be
        /// registered in DependencyLocator by then. The resolved instance is shared by every later
        /// call.
        /// </summary>
        static WebNavigationHelper()
        {
            _applicationMonitoringService = DependencyLocator.GetInstance<IApplicationMonitoringService>();
        }

        public static async Task NavigateToChatViewAsync(string callingViewName)
        {
            // The calling view name is sent under both view_name and view_class.
            _applicationMonitoringService.TrackEvent("chat_help", new AnalyticsParameters
            {
                { "view_name", callingViewName},
                { "view_class", callingViewName}
            });

            await NavigateToAsync(AppSettingsHelper.ChatUrl);
        }

        public static async Task NavigateToAsync(string url)
        {
            await Browser.OpenAsync(
                url, new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Hide,
                    PreferredToolbarColor = ResourceHelper.PrimaryColor,
                    PreferredControlColor = Colors.White
                });
        }
    }
}
