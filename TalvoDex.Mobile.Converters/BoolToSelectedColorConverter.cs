using System.Globalization;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// The background of a department in the categories list: white when it IsSelected, else the light gray of the list (#F9F9F9).
/// </summary>
public class BoolToSelectedColorConverter : IValueConverter
{
    /// <summary>
    /// Anything but a boxed true, including null, gives the gray.
    /// </summary>
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is true ? Colors.White : Color.FromArgb("#F9F9F9");

    /// <summary>
    /// One-way only; bindings must not write back through this converter.
    /// </summary>
    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
