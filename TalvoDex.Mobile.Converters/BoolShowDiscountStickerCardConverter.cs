using System.Globalization;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// The discount sticker of a product card shows when its DiscountPercentage is above zero.
/// </summary>
public class BoolShowDiscountStickerCardConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => Price.Amount(value) > 0m;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
