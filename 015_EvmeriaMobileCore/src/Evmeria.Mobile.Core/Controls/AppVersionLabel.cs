/*
 * Shows the running app's version string, with a Spanish prefix, as label text set once at
 * construction.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace Evmeria.Mobile.Core.Controls;

public class AppVersionLabel : Label
{
    public AppVersionLabel()
    {
        this.Text = $"Versión {AppInfo.VersionString}";
    }
}
