using System.Globalization;

namespace Evmeria.Mobile.Core.Converters;

/// <summary>
/// True when the text has something to show.
/// </summary>
public class StringLengthBooleanConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => !string.IsNullOrWhiteSpace(value?.ToString());

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
