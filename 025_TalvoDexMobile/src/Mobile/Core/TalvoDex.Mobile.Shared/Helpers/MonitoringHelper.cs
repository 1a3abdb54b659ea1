/*
 * Turns navigation events into analytics. Each NavigatingArgs becomes an AnalyticsParameters set
 * holding the destination, source and method. That set goes to the monitoring service, which the
 * static constructor resolves once. When navigation leaves the categories view, the department and
 * category names are read from the navigation parameters and added as well.
 */
using Evmeria.Core.IoC;
using Evmeria.Mobile.Core;
using TalvoDex.Mobile.Entity;
using TalvoDex.Mobile.Resources;
using TalvoDex.Mobile.Services;
using Constants = TalvoDex.Mobile.Services.Constants;

namespace TalvoDex.Mobile.Shared.Helpers;
public static class MonitoringHelper
{
    private static readonly IApplicationMonitoringService _applicationMonitoringService;

    static  MonitoringHelper()
    {
        _applicationMonitoringService = DependencyLocator.GetInstance<IApplicationMonitoringService>();
    }

    /// <summary>
    /// Has the (sender, args) shape of an event handler so it can be subscribed to navigation;
    /// sender is not used.
    /// </summary>
    public static void TrackNavigating(object sender, NavigatingArgs navigatingArgs)
    {
        var navigationParameters = navigatingArgs.NavigationParameters;
        var analyticsData = new AnalyticsParameters
        {
            {"navigate_to", navigatingArgs.ToView },
            {"navigate_from", navigatingArgs.FromView},
            {"navigate_method", navigatingArgs.Method}
        };

        // Only the categories view carries department and category context; other sources send
        // just the three base keys.
        if (navigatingArgs.FromView.Equals(Shared.Resources.ViewNames.CategoriesView))
        {
            var departmentName = navigationParameters.GetValue<string>(Constants.Variables.DepartmentName);
            var categoryName = navigationParameters.GetValue<string>(Constants.Variables.CategoryName);
            analyticsData.Add("department_name", departmentName);
            analyticsData.Add("category_name", categoryName);
        }

        // The destination view is passed both as the tracked name and inside the parameter set.
        _applicationMonitoringService.TrackNavigateTo(navigatingArgs.ToView, analyticsData);
    }
}
