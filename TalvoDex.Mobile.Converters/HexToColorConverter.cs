using System.Globalization;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// "#RRGGBB" (or "#AARRGGBB", with or without '#') becomes a Color; empty or bad text gives null, the property's default.
/// </summary>
public class HexToColorConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var hex = value?.ToString()?.Trim();
        if (string.IsNullOrEmpty(hex)) return null;
        if (!hex.StartsWith('#')) hex = "#" + hex;
        if (hex.Length is not (4 or 5 or 7 or 9) || !hex.Skip(1).All(Uri.IsHexDigit)) return null;
        return Color.FromArgb(hex);
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
