using System.Globalization;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// A discount percentage in whole percent (15) as a fraction (0.15), for a "{0:P0}" string format.
/// </summary>
public class DiscountPercentageValueConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => Price.Amount(value) / 100m;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
