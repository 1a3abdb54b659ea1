/*
 * Masks the tail of email addresses and mobile numbers, returning the input unchanged when it is
 * blank or fails validation.
 */
namespace TalvoDex.Core.Shared.Helpers
{
    public class MaskHelper
    {
        public static string Email(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
            {
                return email;
            }

            if (!EmailHelper.IsValidEmail(email))
            {
                return email;
            }

            var parts = email.Split('@');
            var mask = new string('x', 5);

            // Local parts of up to five characters hide half, rounded down: "john" becomes "joxx"
            // and a single character stays as is. Longer local parts hide their last five, so
            // "johnsmith" becomes "johnxxxxx".
            if (parts[0].Length <= 5)
            {
                mask = new string('x', parts[0].Length / 2);
            }

            parts[0] = parts[0].Substring(0, parts[0].Length - mask.Length) + mask;

            return string.Join("@", parts);
        }

        public static string Mobile(string mobile)
        {
            if (string.IsNullOrWhiteSpace(mobile))
            {
                return mobile;
            }

            var mobileWithoutSpaces = mobile.Replace(" ", "");

            if (!MobileHelper.IsValid(mobileWithoutSpaces))
            {
                return mobile;
            }

            var mask = new string('X', 3);

            // Valid numbers come back without spaces: "300 123 4567" becomes "3001234567" and then
            // "3001234XXX".
            mobileWithoutSpaces = mobileWithoutSpaces.Substring(0, mobileWithoutSpaces.Length - mask.Length) + mask;

            return mobileWithoutSpaces;
        }
    }
}
