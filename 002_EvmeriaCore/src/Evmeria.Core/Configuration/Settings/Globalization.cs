/*
 * Exposes the cultures the application supports and the culture currently in use.
 * SupportedCultures is derived from the Culture enum on every read. ActiveCulture picks the first
 * enabled entry of Cultures and returns a fresh copy of it, extended with a snapshot of the
 * calling thread's culture and UI culture. DefaultCulture is only stored here.
 */
using Evmeria.Core.Shared;
using Evmeria.Core.Shared.Enums;
using Evmeria.Core.Shared.Helpers;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace Evmeria.Core.Configuration.Settings
{
    public class Globalization
    {
        public List<CultureInfo> SupportedCultures 
        {
            // Rebuilt on each read and never cached. Every Culture value except None goes through
            // AttributeHelper to its EnumInformationAttribute, and that attribute's Code is passed
            // to the CultureInfo constructor.
            get => typeof(Culture).GetEnumValues().Cast<Culture>()
                                                  .Where((culture) => culture != Culture.None)
                                                  .Select((culture) => AttributeHelper.GetCustomAttribute<Shared.Attributes.EnumInformationAttribute>(culture, true))
                                                  .Select((enumInformation) => new CultureInfo(enumInformation.Code))
                                                  .ToList();
        }
        public Culture DefaultCulture { get; set; }
        public CultureSettingCollection Cultures { get; set; }
        public CultureSetting ActiveCulture 
        { 
            get
            {
                // A null Cultures and a list with no enabled entry both fall back to an empty
                // CultureSetting, so callers get an object with null fields rather than null. With
                // several enabled entries, the first in list order wins.
                var activeCulture = this.Cultures?.FirstOrDefault((c) => c.Enabled) ?? new CultureSetting();
                // Changing the returned object's fields leaves the configured entry as it was, but
                // Settings is the same Container reference. Both thread snapshots come from the
                // thread calling the getter, not from the chosen culture's Name, so they vary
                // between threads and can disagree with Name.
                return new CultureSetting()
                {
                    Country = activeCulture.Country,
                    CountryName = activeCulture.CountryName,
                    CurrencyFormat = activeCulture.CurrencyFormat,
                    DateFormat = activeCulture.DateFormat,
                    Enabled = activeCulture.Enabled,
                    FlagUlr = activeCulture.FlagUlr,
                    Name = activeCulture.Name,
                    Settings = activeCulture.Settings,
                    CurrentUICulture = new CultureThreadInfo()
                    {
                        Name=Thread.CurrentThread.CurrentUICulture.Name,
                        CurrencyDecimalSeparator=Thread.CurrentThread.CurrentUICulture.NumberFormat.CurrencyDecimalSeparator,
                        CurrencyGroupSeparator=Thread.CurrentThread.CurrentUICulture.NumberFormat.CurrencyGroupSeparator,
                        CurrencySymbol=Thread.CurrentThread.CurrentUICulture.NumberFormat.CurrencySymbol,
                        NumberDecimalSeparator=Thread.CurrentThread.CurrentUICulture.NumberFormat.NumberDecimalSeparator,
                        NumberGroupSeparator= Thread.CurrentThread.CurrentUICulture.NumberFormat.NumberGroupSeparator,
                        FullDateTimePattern = Thread.CurrentThread.CurrentUICulture.DateTimeFormat.FullDateTimePattern
                    },
                    CurrentCulture = new CultureThreadInfo()
                    {
                        Name = Thread.CurrentThread.CurrentCulture.Name,
                        CurrencyDecimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator,
                        CurrencyGroupSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyGroupSeparator,
                        CurrencySymbol = Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencySymbol,
                        NumberDecimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator,
                        NumberGroupSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberGroupSeparator,
                        FullDateTimePattern = Thread.CurrentThread.CurrentCulture.DateTimeFormat.FullDateTimePattern
                    },
                };
            }
        }
    }
}
