using System.Globalization;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// True when a marking type (its BottleMarkingTypeEnum InternalCode) carries an image: "IMG" or "BOTH".
/// </summary>
public class MarkingTypeImageConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value?.ToString()?.Trim().ToUpperInvariant() is "IMG" or "BOTH";

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
