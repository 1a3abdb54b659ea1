namespace TalvoDex.Core.Shared.Utilities;

/// <summary>
/// Gap (missing from the first commit): reads a resource of the application's resource dictionaries
/// (App.xaml and its merged dictionaries) by key; null when there is none.
/// </summary>
public static class GeneralExtensions
{
    public static dynamic? GetResourceDictionaryResource(string key)
        => Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value) ? value : null;
}
