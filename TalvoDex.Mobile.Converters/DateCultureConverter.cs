using System.Globalization;
using Evmeria.Core.Configuration.Settings;
using TalvoDex.Mobile.Services.Helpers;

namespace TalvoDex.Mobile.Converters;

/// <summary>
/// A date as text in the app's culture (CultureConfigurationHelper: its culture name and date format), else the culture's short date.
/// </summary>
public class DateCultureConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        DateTime? date = value switch { DateTime d => d, DateTimeOffset o => o.DateTime, _ => null };
        if (date == null) return value?.ToString() ?? string.Empty;
        var setting = AppCulture();
        if (!string.IsNullOrEmpty(setting?.Name))
            try { culture = CultureInfo.GetCultureInfo(setting.Name); } catch (CultureNotFoundException) { }
        return date.Value.ToString(string.IsNullOrEmpty(setting?.DateFormat) ? "d" : setting.DateFormat, culture);
    }

    private static CultureSetting? AppCulture()
    {
        try { return CultureConfigurationHelper.CultureSetting; }
        catch (Exception) { return null; } // the settings service is not there yet
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
