/*
 * Reports the Android SDK level as a decimal string, for example "34" on API 34.
 */
using Android.OS;
using TalvoDex.Mobile.Services;

namespace TalvoDex.Mobile.App.Platforms.Android.Services;

public class ApiLevelOSService : IApiLevelOSService
{
    public string GetApiLevel()
    {
        return ((int)Build.VERSION.SdkInt).ToString();
    }
}
