using System.Globalization;
using TalvoDex.Mobile.Resources.Helpers;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// The Style of a price label from the product's NewPrice. ConverterParameter "OldPriceLabel" (the regular price label):
/// OldPriceLabel when there is a new price, else PriceLabel. Any other parameter, e.g. "NotVisibleLabel" (the new price label):
/// PriceLabel when there is a new price, else that style. Styles come from the app's resources; the basic ones are made when missing.
/// </summary>
public class ProductPriceStyleConverter : IValueConverter
{
    public const string OldPriceLabel = "OldPriceLabel";
    public const string PriceLabel = "PriceLabel";
    public const string NotVisibleLabel = "NotVisibleLabel";

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var hasNewPrice = Price.HasNewPrice(value);
        var key = parameter?.ToString() is { Length: > 0 } p ? p : NotVisibleLabel;
        var styleKey = key == OldPriceLabel
            ? (hasNewPrice ? OldPriceLabel : PriceLabel)
            : (hasNewPrice ? PriceLabel : key);
        return ResourceHelper.Get<Style>(styleKey) ?? BasicStyle(styleKey);
    }

    private static Style BasicStyle(string key)
    {
        var style = new Style(typeof(Label));
        if (key == NotVisibleLabel) style.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
        if (key == OldPriceLabel) style.Setters.Add(new Setter { Property = Label.TextDecorationsProperty, Value = TextDecorations.Strikethrough });
        return style;
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
