using System.Globalization;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// True when a marking type (its BottleMarkingTypeEnum InternalCode) carries a legend: "TEXT" or "BOTH".
/// </summary>
public class MarkingTypeLegendConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value?.ToString()?.Trim().ToUpperInvariant() is "TEXT" or "BOTH";

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
