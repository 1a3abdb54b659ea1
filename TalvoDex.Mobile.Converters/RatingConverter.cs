using System.Globalization;
using TalvoDex.Mobile.Entity;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// The rating star of an order shows when its transporter can be rated (OrderInformationUI.QualifyTransporter).
/// </summary>
public class RatingConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is OrderInformationUI order && order.QualifyTransporter;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
