/*
 * Binding converter that reports whether a value is a non-empty collection.
 */
using System.Collections;
using System.Globalization;

namespace Evmeria.Mobile.Core.Converters;

/// <summary>
/// True when the collection has items.
/// </summary>
public class CollectionCountBooleanConverter : IValueConverter
{
    /// <summary>
    /// Only the first item is sought. Null or a non-enumerable value gives false, and a string
    /// counts as its characters, so "" gives false.
    /// </summary>
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is IEnumerable items && items.GetEnumerator().MoveNext();

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
