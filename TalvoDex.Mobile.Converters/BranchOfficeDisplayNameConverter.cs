using System.Globalization;
using Evmeria.Core.Api;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// The name a branch office shows in a picker: its AlternativeName when it has one, else its Name.
/// </summary>
public class BranchOfficeDisplayNameConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => value switch
    {
        BranchOffice office => string.IsNullOrWhiteSpace(office.AlternativeName) ? office.Name : office.AlternativeName,
        _ => value?.ToString(),
    };

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
