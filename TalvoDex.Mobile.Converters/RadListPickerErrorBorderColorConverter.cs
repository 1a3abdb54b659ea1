using System.Globalization;
using TalvoDex.Mobile.Resources.Helpers;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// A list picker's border color: the app's DangerColor700 (red) when the bound error flag is true, else transparent.
/// </summary>
public class RadListPickerErrorBorderColorConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is true ? ResourceHelper.Get<Color>("DangerColor700") ?? Colors.Red : Colors.Transparent;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
