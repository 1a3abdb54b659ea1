namespace TalvoDex.Mobile.Converters;

/// <summary>
/// Finds a resource of the running app by key, or gives the fallback when there is no app or no such key.
/// </summary>
internal static class AppResource
{
    public static T Find<T>(string key, T fallback)
        => Microsoft.Maui.Controls.Application.Current?.Resources is { } resources && resources.TryGetValue(key, out var value) && value is T found ? found : fallback;
}
