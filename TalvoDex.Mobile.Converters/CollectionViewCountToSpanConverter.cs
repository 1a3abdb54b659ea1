using System.Globalization;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// The Span of a grid CollectionView from its item count: as many columns as items, at least 1 and at most ConverterParameter (default 2).
/// </summary>
public class CollectionViewCountToSpanConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var max = int.TryParse(parameter?.ToString(), out var m) && m > 0 ? m : 2;
        var count = value is int c ? c : 0;
        return Math.Clamp(count, 1, max);
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
