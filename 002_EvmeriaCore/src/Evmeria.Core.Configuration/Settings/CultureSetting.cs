/*
 * Describes one configured culture: display data, formats, an Enabled flag and a Settings
 * container. Globalization.ActiveCulture fills the two CultureThreadInfo properties from the
 * current thread's cultures.
 */
using Evmeria.Core.Shared;
using System.Text.Json.Serialization;

namespace Evmeria.Core.Configuration.Settings
{
    public class CultureSetting
    {
        public string Name { get; set; }
        public string Country { get; set; }
        public string CountryName { get; set; }
        public string FlagUlr { get; set; }
        public string CurrencyFormat { get; set; }
        public string DateFormat { get; set; }
        public bool Enabled { get; set; }    
        public Container Settings { get; set; }        
        public CultureThreadInfo CurrentUICulture { get; internal set; }
        public CultureThreadInfo CurrentCulture { get; internal set; }
    }
}
