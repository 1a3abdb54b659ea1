/*
 * Checks a mobile number against an optional prefix of + and one or two digits, optionally in
 * brackets, followed by 3 and nine more digits; spaces are not allowed.
 */
using System;
using System.Text.RegularExpressions;

namespace TalvoDex.Core.Shared.Helpers
{
    public class MobileHelper
    {
        private static Regex _regexMobile = new Regex("^(\\(?\\+\\d{1,2}\\)?)?3\\d{9}$");
        public static bool IsValid(string mobile)
        {
            try
            {
                // A timeout after 250 ms, or a null input (ArgumentNullException is an
                // ArgumentException), returns false instead of throwing.
                return Regex.IsMatch(mobile, _regexMobile.ToString(), RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
