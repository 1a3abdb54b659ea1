using System.Globalization;

namespace Evmeria.Mobile.Core.Converters;

/// <summary>
/// True becomes false and false becomes true, both ways.
/// </summary>
public class InverseBooleanConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => value is not true;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => value is not true;
}
