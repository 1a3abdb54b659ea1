using System.Globalization;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// The background of a balance log row: transparent when the log IsValid, a light red when it is not.
/// Also a markup extension, for inline use: Converter={converters:ValidLogsConverter}.
/// </summary>
public class ValidLogsConverter : IValueConverter, IMarkupExtension<IValueConverter>
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => new SolidColorBrush(value is false ? Color.FromArgb("#FFEBEE") : Colors.Transparent);

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();

    public IValueConverter ProvideValue(IServiceProvider serviceProvider) => this;

    object? IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => this;
}
