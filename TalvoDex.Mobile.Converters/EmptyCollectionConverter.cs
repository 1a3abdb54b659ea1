using System.Collections;
using System.Globalization;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// True when a collection (or a count) is empty or null; ConverterParameter "negate" turns it into "has items".
/// Also a markup extension, for inline use: Converter={converters:EmptyCollectionConverter}.
/// </summary>
public class EmptyCollectionConverter : IValueConverter, IMarkupExtension<IValueConverter>
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var empty = value switch
        {
            null => true,
            int count => count <= 0,
            string text => text.Length == 0,
            ICollection items => items.Count == 0,
            IEnumerable items => !items.GetEnumerator().MoveNext(),
            _ => false,
        };
        return string.Equals(parameter?.ToString(), "negate", StringComparison.OrdinalIgnoreCase) ? !empty : empty;
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();

    public IValueConverter ProvideValue(IServiceProvider serviceProvider) => this;

    object? IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => this;
}
