using System.Globalization;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// The regular price is struck through when the product has a new (discount) price: NewPrice &gt; 0 gives Strikethrough, else None.
/// </summary>
public class ProductPriceTextDecorationConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => Price.HasNewPrice(value) ? TextDecorations.Strikethrough : TextDecorations.None;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
