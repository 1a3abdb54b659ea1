/*
 * Handles navigation events from the page's web view: WhatsApp links are cancelled and handed to
 * WebNavigationHelper, and URLs starting with any of the view model's closing prefixes pop the
 * modal page. Errors are reported and traced rather than rethrown.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;
using TalvoDex.Mobile.Shared.ViewModels;
using System;
using System.Diagnostics;
using Evmeria.Core.IoC;
using Evmeria.Mobile.Core;
using Evmeria.Mobile.Core.Interfaces;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using TalvoDex.Mobile.Shared.Helpers;
using System.Linq;

namespace TalvoDex.Mobile.Shared.Views;

public partial class AlliancesWebView : Evmeria.Mobile.Core.ContentPage
{
    public AlliancesWebView()
    {
        InitializeComponent();
    }

    private async void Alliance_Navigating(object sender, WebNavigatingEventArgs e)
    {
        try
        {
            var viewModel = GetViewModel<AlliancesWebViewModel>();
            var navigatingToUrl = e.Url;

            if (navigatingToUrl.StartsWith("https://api.whatsapp.com", StringComparison.InvariantCultureIgnoreCase))
            {
                // Cancel is set before the await so the web view sees it while this async void
                // handler still runs synchronously.
                e.Cancel = true;
                await WebNavigationHelper.NavigateToAsync(navigatingToUrl);
                return;
            }

            // Matching is a case-insensitive prefix test, so a closing entry also matches the same
            // URL with any query string appended.
            if (viewModel.ClosingUrls.Where(x =>
                        navigatingToUrl.StartsWith(x, StringComparison.InvariantCultureIgnoreCase))
                    .Any())
            {
                await DependencyLocator.GetInstance<INavigationService>().PopModalAsync();
                e.Cancel = true;
            }


        }
        catch (Exception ex)
        {
            // Catching here matters because an exception escaping an async void handler would
            // crash the app.
            Crashes.TrackError(ex, new Dictionary<string, string> { { nameof(AlliancesWebView), nameof(Alliance_Navigating) } });
            Trace.WriteLine(@"AlliancesWebView : " + ex.Message);
        }
    }


}
