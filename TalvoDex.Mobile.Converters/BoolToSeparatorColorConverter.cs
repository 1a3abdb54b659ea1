using System.Globalization;
using TalvoDex.Mobile.Resources.Helpers;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// The side bar of a department in the categories list: the app's PrimaryColor when it IsSelected, else transparent.
/// </summary>
public class BoolToSeparatorColorConverter : IValueConverter
{
    /// <summary>
    /// Falls back to #67AD2B when ResourceHelper finds no PrimaryColor. Non-true values, null
    /// included, give transparent.
    /// </summary>
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is true ? ResourceHelper.Get<Color>("PrimaryColor") ?? Color.FromArgb("#67AD2B") : Colors.Transparent;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
