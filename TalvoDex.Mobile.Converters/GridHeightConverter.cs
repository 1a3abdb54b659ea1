using System.Collections;
using System.Globalization;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// The height of a grid of items: rows × row height, where ConverterParameter is "rowHeight" or "rowHeight,span" (default 100,1)
/// and the value is an item count or a collection.
/// </summary>
public class GridHeightConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var count = value switch { int c => c, ICollection items => items.Count, _ => 0 };
        var parts = (parameter?.ToString() ?? string.Empty).Split(',');
        var rowHeight = double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var h) ? h : 100d;
        var span = parts.Length > 1 && int.TryParse(parts[1], out var s) && s > 0 ? s : 1;
        return Math.Ceiling(count / (double)span) * rowHeight;
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
