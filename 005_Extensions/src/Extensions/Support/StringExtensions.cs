/*
 * String extension helpers for URL encoding, encryption and hashing through CryptorHelper, null
 * and whitespace checks, path and web file-name cleanup, compression to Base64, email and
 * mobile-number validation and masking, chunking, and lenient bool and decimal parsing. The
 * combined methods chain the simple ones, and each reverse operation undoes its steps in the
 * opposite order. The masking methods run the matching validator first and return input that fails
 * validation unchanged.
 */
using System.Globalization;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Web;
using Evmeria.Core.Configuration.Enumerations;
using Evmeria.Core.Cryptography;

namespace Evmeria.Core.Extensions;

public static class StringExtensions
{
    #region WEB
    public static string EncodeForWeb(this string @string)
        => HttpUtility.UrlEncode( @string );

    public static string DecodeFromWeb(this string @string)
        => HttpUtility.UrlDecode( @string );
    #endregion

    #region SECURITY
    /// <summary>
    /// Encryption runs before URL encoding, and DecryptAndDecodeFromWeb reverses that order. Both
    /// use the default Aes engine and a null key.
    /// </summary>
    public static string EncryptAndEncodeForWeb(this string @string)
        => @string.Encrypt().EncodeForWeb();

    public static string DecryptAndDecodeFromWeb(this string @string)
        => @string.DecodeFromWeb().Decrypt();

    public static bool IsAESEncrypted(this string @string)
        => CryptorHelper.IsAESEncrypted( @string );
    public static string Encrypt(this string @string, CryptorEngineType cryptorEngineType = CryptorEngineType.Aes, string? cryptorKey = null)
        => CryptorHelper.Encrypt( @string, cryptorEngineType, cryptorKey );
    public static string Decrypt(this string @string, CryptorEngineType cryptorEngineType = CryptorEngineType.Aes, string? cryptorKey = null)
        => CryptorHelper.Decrypt( @string, cryptorEngineType, cryptorKey );
    public static string ToMD5(this string @string)
    {
        // Null or empty input is returned as is rather than hashed, so null in gives null out.
        // ToSha256 does the same.
        if ( @string.IsNullOrEmpty() )
        {
            return @string;
        }

        return CryptorHelper.ComputeMD5Hash( @string );
    }

    public static string ToSha256(this string @string)
    {
        if ( @string.IsNullOrEmpty() )
        {
            return @string;
        }

        return CryptorHelper.ComputeSha256Hash( @string );
    }
    #endregion

    #region VALIDATIONS
    public static bool IsNotNullOrEmpty(this string @string)
        => @string.IsNullOrEmpty().Equals(false);
    public static bool IsNotNullOrWhiteSpace(this string @string)
        => @string.IsNullOrWhiteSpace().Equals(false);

    public static bool IsNullOrEmpty(this string @string)
        => string.IsNullOrEmpty( @string );
    public static bool IsNullOrWhiteSpace(this string @string)
        => string.IsNullOrWhiteSpace( @string );
    #endregion

    #region FILE

    /// <summary>
    /// Both slash kinds become the platform separator. For example, "a\\b/c" becomes "a/b/c" on
    /// Unix-like systems.
    /// </summary>
    public static string NormalizePath(this string @string)
        => @string.Replace( '\\', Path.DirectorySeparatorChar )
            .Replace( '/', Path.DirectorySeparatorChar );

    public static string ToFileNameForWeb(this string @string, bool preventAddVersion = false)
    {
        // Removes each -, *, /, +, %, &, comma and space, and every pair of consecutive newlines.
        // Because slashes are removed first, a path-like input collapses into a single name.
        var removeInvalidFileWebChars = new Regex(@"[-*/+%&, ]|[\n]{2}");
        string fileNameWithoutSpecialChars = removeInvalidFileWebChars.Replace( @string, string.Empty );
        if ( !preventAddVersion )
        {
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension( fileNameWithoutSpecialChars );
            string fileNameExtension = Path.GetExtension( fileNameWithoutSpecialChars );

            // For example, "my file-1.txt" becomes "myfile1.txt", then "myfile1_" plus a
            // timestamp, plus ".txt". The timestamp goes before the extension.
            fileNameWithoutSpecialChars = $"{fileNameWithoutExtension}_{DateTime.Now:yyyMMddhhmmss}{fileNameExtension}";
        }

        return fileNameWithoutSpecialChars;
    }

    #endregion

    #region COMPRESS
    /// <summary>
    /// Returns Base64 text of the compressed bytes. DeCompress on a string decodes the Base64
    /// first, and both sides must use the same compressionType.
    /// </summary>
    public static string Compress(this string @string, CompressionType compressionType = CompressionType.GZipStreamModeCompress)
        => Convert.ToBase64String( @string.CompressToByteArray( compressionType ) );

    public static byte[] CompressToByteArray(this string @string, CompressionType compressionType = CompressionType.GZipStreamModeCompress)
        => Compression.Compress( @string, compressionType );

    public static string DeCompress(this byte[] array, CompressionType compressionType = CompressionType.GZipStreamModeCompress)
        => Compression.DeCompress( array, compressionType );

    public static string DeCompress(this string @string, CompressionType compressionType = CompressionType.GZipStreamModeCompress)
        => Convert.FromBase64String( @string ).DeCompress( compressionType );

    /// <summary>
    /// Encodes the bytes produced by SerializeToByteArray rather than calling an encoding on the
    /// characters directly.
    /// </summary>
    public static string ToBase64(this string @string)
        => Convert.ToBase64String( @string.SerializeToByteArray() );
    
    #endregion

    #region EMAIL
    static readonly char[] notEmailValidCharacteres = [','];
    public static bool IsAnEmail(this string email)
    {
        if ( email.IsNullOrWhiteSpace() || email.IndexOfAny( notEmailValidCharacteres ) > -1 ) // Se agrega este validador por que el regex la toma como valida aqui bug
        {
            return false;
        }

        string regx = @"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*\z";
        return Regex.IsMatch( email, regx );
    }

    public static string MaskEmail(this string email)
    {
        if ( email.IsAnEmail().Equals( false ) )
        {
            return email;
        }

        return Regex.Replace( email, @"(?<=[\w]{1})[\w\-._\+%]*(?=[\w]{1}@)", m => new string( '*', m.Length ) );
    }
    #endregion

    #region MOBILE NUMBER
    public static bool IsAMobileNumber(this string mobileNumber)
    {
        if ( mobileNumber.IsNullOrWhiteSpace() )
        {
            return false;
        }

        // Accepts an optional prefix of + and one or two digits, optionally in parentheses, then
        // ten digits starting with 3. For example, "(+1)3001234567" matches, but any space fails.
        string regex = @"^(\(?\+\d{1,2}\)?)?3\d{9}$";
        return Regex.IsMatch( mobileNumber, regex );
    }

    public static string MaskMobileNumber(this string mobileNumber)
    {
        if ( mobileNumber.IsAMobileNumber().Equals( false ) )
        {
            return mobileNumber;
        }


        // Validation guarantees at least ten characters, so the last four exist. For example,
        // "3001234567" becomes "XXXXXX4567".
        return "XXXXXX{0}".Format( mobileNumber.Substring( mobileNumber.Length - 4 ) );
    }

    #endregion

    #region GENERAL
    public static string Format(this string @string, params object[] args)
        => string.Format( @string, args );

    /// <summary>
    /// Yields consecutive chunks of maxLength, with a shorter final one. For example, "abcdefg"
    /// with length 3 yields "abc", "def" and "g". An empty string yields nothing.
    /// </summary>
    public static IEnumerable<string> SplitByLength(this string @string, int maxLength)
    {
        int index = 0;
        while ( index < @string.Length )
        {
            yield return @string.Substring( index, Math.Min( maxLength, @string.Length - index ) );
            index += maxLength;
        }
    }

    public static bool ToBool(this string @string)
    {
        var result = false;

        // Only "1" and the listed words, compared case-insensitively, give true. Any other text
        // gives false.
        if ( @string.Equals( "1" ) || @string.ToLower().Equals( "true" ) ||
             @string.ToLower().Equals( "verdadero" ) || @string.ToLower().Equals( "t" ) || @string.ToLower().Equals( "v" ) ||
             @string.ToLower().Equals( "si" ) || @string.ToLower().Equals( "yes" ) || @string.ToLower().Equals( "s" ) ||
             @string.ToLower().Equals( "y" ) )
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Zero-pads on the left, then keeps the leftmost characters. For example, "42" with length 5
    /// gives "00042", and "123456" with length 3 gives "123".
    /// </summary>
    public static string PaddingNumber(this string @string, int lenght)
        => @string.PadLeft( lenght, '0' ).Substring( 0, lenght );

    public static decimal ConvertToDecimal(this string @string, DecimalSeparators thousandsSeparator)
    {
        var result = decimal.MinusOne;

        try
        {
            // The given separator is stripped, and its counterpart becomes the current culture's
            // decimal separator before parsing. For example, with Comma, "1,234.56" becomes
            // "1234.56", then uses the culture's separator. Any failure is rethrown as
            // SystemException carrying only the message.
            string thousandsDelimiter = @string.Replace( SignSeparator( false, thousandsSeparator ), "" );
            string decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            result = decimal.Parse( thousandsDelimiter.Replace( SignSeparator( true, thousandsSeparator ), decimalSeparator ) );
        }
        catch (Exception ex)
        {
            throw new SystemException( ex.Message );
        }

        return result;
    }

    /// <summary>
    /// Returns the separator the enum names, or the other one when opposite is true. Any other enum
    /// value gives an empty string, which string.Replace rejects, so ConvertToDecimal throws.
    /// </summary>
    static string SignSeparator(bool opposite, DecimalSeparators seperator)
    {
        var result = string.Empty;
        switch ( seperator )
        {
            case DecimalSeparators.Comma:

                if ( !opposite )
                {
                    result = ",";
                }
                else
                {
                    result = ".";
                }

                break;
            case DecimalSeparators.Dot:

                if ( !opposite )
                {
                    result = ".";
                }
                else
                {
                    result = ",";
                }

                break;
        }

        return result;
    }
    #endregion
}
