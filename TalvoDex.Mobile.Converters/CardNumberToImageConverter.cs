/*
 * Maps a bound card value to a brand image file. Convert takes the value's text, Brand picks a
 * brand key and BrandImage adds ".png", using creditcard.png when no brand matches.
 */
using System.Globalization;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// A card's brand image from its number or BIN prefix (4 Visa, 51-55/2221-2720 MasterCard, 34/37 Amex, 300-305/36/38 Diners,
/// 6011/65 Discover, 35 JCB) or from its brand name ("Visa", "MasterCard"...); creditcard.png when unknown.
/// </summary>
public class CardNumberToImageConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => ImageSource.FromFile(BrandImage(value?.ToString()));

    public static string BrandImage(string? card) => (Brand(card) ?? "creditcard") + ".png";

    /// <summary>visa, mastercard, amex, diners, discover, jcb, or null.</summary>
    public static string? Brand(string? card)
    {
        // Spaces and dashes are dropped, so "4111 1111" and "4111-1111" read alike; empty text has
        // no brand.
        var text = (card ?? string.Empty).Replace(" ", "").Replace("-", "").Trim();
        if (text.Length == 0) return null;
        // Text not starting with a digit is read as a brand name; the first match wins, so text
        // holding both "visa" and "master" gives visa.
        if (!char.IsDigit(text[0]))
        {
            var name = text.ToLowerInvariant();
            return name.Contains("visa") ? "visa"
                : name.Contains("master") ? "mastercard"
                : name.Contains("amex") || name.Contains("americanexpress") ? "amex"
                : name.Contains("diners") ? "diners"
                : name.Contains("discover") ? "discover"
                : name.Contains("jcb") ? "jcb"
                : null;
        }
        // Gives -1 when the text is shorter than the prefix or the prefix is not numeric, so "5"
        // fails every two-digit range.
        int Prefix(int digits) => text.Length >= digits && int.TryParse(text[..digits], out var p) ? p : -1;
        if (text[0] == '4') return "visa";
        if (Prefix(2) is >= 51 and <= 55 || Prefix(4) is >= 2221 and <= 2720) return "mastercard";
        if (Prefix(2) is 34 or 37) return "amex";
        if (Prefix(3) is >= 300 and <= 305 || Prefix(2) is 36 or 38) return "diners";
        if (Prefix(4) == 6011 || Prefix(2) == 65) return "discover";
        if (Prefix(2) == 35) return "jcb";
        return null;
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
