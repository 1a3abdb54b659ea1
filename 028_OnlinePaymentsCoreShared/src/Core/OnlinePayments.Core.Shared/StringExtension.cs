/*
 * Extracts substrings without throwing on null, negative or out-of-range arguments: four overloads
 * fill defaults (length as the whole string, no trim, null becoming empty) and forward to the
 * five-argument method, which does the work.
 */
using System;
namespace OnlinePayments.Core.Shared
{
    public static class StringExtension
    {
               public static String GetSafeSubstring(this String value, Int32 startIndex)
        {
            if (value == null) { return String.Empty; }
            return value.GetSafeSubstring(startIndex, value.Length);
        }

        public static String GetSafeSubstring(this String value, Int32 startIndex, Int32 length)
        {
            if (value == null) { return String.Empty; }
            return value.GetSafeSubstring(startIndex, length, default(Boolean));
        }

        public static String GetSafeSubstring(this String value, Int32 startIndex, Boolean trim)
        {
            if (value == null) { return String.Empty; }
            return value.GetSafeSubstring(startIndex, value.Length, trim);
        }

        public static String GetSafeSubstring(this String value, Int32 startIndex, Int32 length, Boolean trim)
        {
            if (value == null) { return String.Empty; }
            return value.GetSafeSubstring(startIndex, length, trim, true);
        }

        public static String GetSafeSubstring(this String value, Int32 startIndex, Int32 length, Boolean trim, Boolean allowNull)
        {
            var result = String.Empty;

            if (value == null)
            {
                // Only a direct call with allowNull false returns null; every shorter overload
                // returns String.Empty before getting here.
                if (allowNull == false) { return null; }
                return result;
            }

            if (startIndex < 0) { startIndex = 0; }
            if (length < 0) { length = 0; }

            // Worked example on abcdef: start 2, length 10 takes the tail cdef; start 2, length 3
            // gives cde; start 8 matches neither branch and returns empty.
            if (value.Length < (startIndex + length) && value.Length > startIndex) { result = value.Substring(startIndex); }
            else if (!(value.Length < (startIndex + length))) { result = value.Substring(startIndex, length); }

            if (trim) { result = result.Trim(); }
            return result;
        }
    

    }
}
