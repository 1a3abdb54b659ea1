using System.Globalization;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// A favorite list's product count as Spanish text: "1 producto", "3 productos".
/// </summary>
public class FavoriteListProductCountConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var count = value is int c ? c : 0;
        return count == 1 ? "1 producto" : $"{count} productos";
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
