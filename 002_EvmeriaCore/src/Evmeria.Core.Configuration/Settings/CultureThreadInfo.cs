/*
 * Snapshot of one .NET culture's name, number and currency separators, currency symbol and full
 * date-time pattern, as Globalization.ActiveCulture reads them from the current thread.
 */
namespace Evmeria.Core.Configuration.Settings
{
    public class CultureThreadInfo
    {        
        public string Name { get; set; }
        public string NumberDecimalSeparator { get; set; }
        public string NumberGroupSeparator { get; set; }
        public string CurrencyGroupSeparator { get; set; }
        public string CurrencyDecimalSeparator { get; set; }
        public string CurrencySymbol { get; set; }
        public string FullDateTimePattern { get; set; }
    }
}
