using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Resources.Helpers;

/// <summary>
/// Reads the app's colors and texts from the application resources (App.xaml and its dictionaries).
/// </summary>
public static class ResourceHelper
{
    public static Color PrimaryColor => Get<Color>(nameof(PrimaryColor));

    public static Color TextButtonColor => Get<Color>(nameof(TextButtonColor));

    public static Color JallenoColor => Get<Color>(nameof(JallenoColor));

    public static string TipsTitleText => Get<string>(nameof(TipsTitleText));

    public static string StoreLabelText => Get<string>(nameof(StoreLabelText));

    public static T Get<T>(string resourceKey)
        => Application.Current != null && Application.Current.Resources.TryGetValue(resourceKey, out var value) && value is T typed ? typed : default!;

    /// <summary>
    /// The store's own navigation: no category chosen, the platform option painted with the app's colors.
    /// </summary>
    public static NavigationOptions GetDefaultNavigationOptions() => new()
    {
        PlatformOption = new PlatformOption(string.Empty, string.Empty)
        {
            AllianceColor = PrimaryColor,
            PrimaryBackgroundColor = Get<Color>("PrimaryBackgroundColor"),
            PrimaryButtonColor = Get<Color>("PrimaryButtonColor"),
            PrimaryButtonTextColor = Get<Color>("PrimaryButtonTextColor")
        }
    };
}
