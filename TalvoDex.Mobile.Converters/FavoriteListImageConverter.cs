using System.Globalization;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// The favorite (heart) icon of a product: favorite_filled.png when it is in a favorite list, else favorite_empty.png.
/// </summary>
public class FavoriteListImageConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => ImageSource.FromFile(value is true ? "favorite_filled.png" : "favorite_empty.png");

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
