/*
 * Label whose text is the app version after a Spanish prefix.
 */
namespace TalvoDex.Mobile.Controls;

public class AppVersionNumberLabel : Label
{
    public AppVersionNumberLabel()
    {
        this.Text = "Versión " + AppInfo.VersionString;
        this.FontAutoScalingEnabled = false;
    }
}
