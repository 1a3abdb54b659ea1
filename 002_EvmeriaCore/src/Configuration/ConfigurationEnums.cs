namespace Evmeria.Core.Configuration
{
    /// <summary>
    /// This class represents all String Format.
    /// </summary>
    public static class StringFormats
    {
        public const string FormatCurrencyNumber = "$ #,##0.00";
        public const string FormatCurrencyNumberWithOutSign = "#,##0.00";
        public const string ShortFormatDate = "dd MMM yyyy";
    }

    /// <summary>
    /// This enum represents all Date Format.
    /// </summary>
    public enum DateFormat : byte
    {
        DDMMYYYY,
        DDMMMMYYYY,
        MMDDYYYY,
        MMMMDDYYYY,
        YYYYMMDD
    }
}
