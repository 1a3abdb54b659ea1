/*
 * Turns a bound value into a WebView source: its trimmed text becomes a UrlWebViewSource, while
 * null, empty or whitespace-only text gives null.
 */
using System.Globalization;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// A URL as a WebView source.
/// </summary>
public class UrlViewerConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var url = value?.ToString()?.Trim();
        return string.IsNullOrEmpty(url) ? null : new UrlWebViewSource { Url = url };
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
