/*
 * Validates email addresses and '@'-prefixed domains with regular expressions, and extracts the
 * domain of a valid address; both checks treat blank input as valid.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace TalvoDex.Core.Shared.Helpers
{
    public class EmailHelper
    {
        public static bool IsValidEmail(string email)
        {
            // Group 1 is the '@' and group 2 everything after it; the domain is converted to its
            // ASCII (IDN) form, so non-ASCII domains can pass the pattern below.
            string DomainMapper(Match match)
            {
                var idn = new IdnMapping();
                string domainName = idn.GetAscii(match.Groups[2].Value);

                return match.Groups[1].Value + domainName;
            }

            if (string.IsNullOrWhiteSpace(email))
            {
                return true;
            }

            try
            {
                email = Regex.Replace(email, @"(@)(.+)$", DomainMapper, RegexOptions.None, TimeSpan.FromMilliseconds(200));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                // GetAscii throws this for an invalid domain name, which counts as not an email.
                return false;
            }

            try
            {
                return Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }

        public static bool IsValidDomain(string domain)
        {
            if (string.IsNullOrWhiteSpace(domain))
            {
                return true;
            }

            try
            {
                // The leading '@' is required: '@mail.example.com' matches, 'example.com' does
                // not.
                var pattern = new Regex("^@([\\w-]+\\.)+[\\w-]+$");

                return pattern.IsMatch(domain);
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

        public static string GetDomain(string email)
        {
            // Checked here because IsValidEmail treats blank input as valid.
            if (string.IsNullOrWhiteSpace(email))
            {
                return string.Empty;
            }

            if (!IsValidEmail(email))
            {
                return string.Empty;
            }

            int posInicial = email.IndexOf("@");

            return email.Substring(posInicial);
        }
    }
}
