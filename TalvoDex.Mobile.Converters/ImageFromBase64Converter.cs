using System.Globalization;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// Base64 image content (optionally a "data:image/...;base64," URI) as an image source; empty or bad content gives null.
/// </summary>
public class ImageFromBase64Converter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var text = value?.ToString();
        if (string.IsNullOrWhiteSpace(text)) return null;
        var comma = text.IndexOf(',');
        if (text.StartsWith("data:", StringComparison.OrdinalIgnoreCase) && comma > 0) text = text[(comma + 1)..];
        var buffer = new byte[text.Length];
        if (!System.Convert.TryFromBase64String(text.Trim(), buffer, out var length)) return null;
        var bytes = buffer[..length];
        return ImageSource.FromStream(() => new MemoryStream(bytes));
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
