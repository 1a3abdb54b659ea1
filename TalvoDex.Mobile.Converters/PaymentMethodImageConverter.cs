using System.Globalization;
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// A payment method's image: a PaymentMethodType (or its internal code, "EFE", "PSE"...) gives "cash.png", "pse.png"...;
/// a card type ("Visa", "MasterCard"...) gives its brand image, as CardNumberToImageConverter does.
/// </summary>
public class PaymentMethodImageConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var type = value as PaymentMethodType? ?? PaymentMethodConverter.TypeOfCode(value as string);
        return ImageSource.FromFile(type is { } t ? t.ToString().ToLowerInvariant() + ".png" : CardNumberToImageConverter.BrandImage(value?.ToString()));
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
