/*
 * Flattens analytics parameters into a Parameters collection whose values are all strings, so that
 * each key appears at most once.
 */
using Evmeria.Core.Shared;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Services.Helpers;

internal static class AnalyticsHelper
{
    public static Parameters GetAppCenterParamters(AnalyticsParameters analyticsParameters)
    {
        var paramters = new Parameters();
        foreach (var item in analyticsParameters)
        {
            SetParameter(item, paramters);
        }
        return paramters;
    }
    private static void SetParameter(KeyValuePair<string, object?> keyValue, Parameters paramters) 
    {
        // The first value seen for a key wins, and later duplicates are ignored.
        if (paramters.ContainsKey(keyValue.Key))
        {
            return;
        }
        if (keyValue.Value is null) // Manage null value
        {
            // A null value is still recorded, as an empty string.
            paramters.Add(keyValue.Key, string.Empty);
            return;
        }
        // Sequences of dictionaries are dropped, so their key is absent from the result.
        if (keyValue.Value is IEnumerable<IDictionary<string,object>>) // Skip IEnumerable values
        {
            return;
        }
        // Any other value is stored as its ToString text.
        paramters.Add(keyValue.Key, keyValue.Value.ToString()!);

    }
}
