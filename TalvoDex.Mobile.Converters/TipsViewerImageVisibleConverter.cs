using System.Globalization;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// True when the tip's document URL is an image (png, jpg, jpeg, gif, bmp, webp), shown as an image rather than in the WebView.
/// </summary>
public class TipsViewerImageVisibleConverter : IValueConverter
{
    private static readonly string[] ImageExtensions = [".png", ".jpg", ".jpeg", ".gif", ".bmp", ".webp"];

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var path = value?.ToString()?.Split('?', '#')[0] ?? string.Empty;
        return ImageExtensions.Any(e => path.EndsWith(e, StringComparison.OrdinalIgnoreCase));
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
