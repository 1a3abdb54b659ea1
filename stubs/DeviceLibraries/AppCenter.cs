// Stand-in for Microsoft.AppCenter (Crashes, Analytics), written for TalvoDex.Mobile: an outside monitoring service that
// is not reached from here; errors and events are written to the trace instead.
using System.Diagnostics;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services) => Trace.WriteLine($"AppCenter: {services.Length} services");
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string>? properties = null)
            => Trace.WriteLine($"Crashes: {string.Join(", ", properties ?? new Dictionary<string, string>())}: {exception}");
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string>? properties = null) => Trace.WriteLine($"Analytics: {name}");
    }
}
