/*
 * Encrypts and decrypts strings with RSA, using a key pair kept in a named key container. Each
 * call opens the container by name, so every instance with the same name in the same key store
 * uses the same key pair. Null or empty input returns null.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Evmeria.Core.Cryptography
{
    public class RsacCryptographyEngine : ICryptorEngine
    {
        private string _keyName = null;
        private RSACryptoServiceProvider _rsacryptoService;
        private CspParameters _cspParam;

        public RsacCryptographyEngine() : this("<DEFAULT_CRYPTOR_KEY>")
        {

        }
        public RsacCryptographyEngine(string? KeyName)
        {
            _keyName = KeyName;
        }

        public string Encrypt(string? @string)
        {
            // Opening the container by name creates the key pair if it is absent and loads it
            // otherwise; the fields are replaced on every call.
            _cspParam = new CspParameters { KeyContainerName = _keyName };
            _rsacryptoService = new RSACryptoServiceProvider(_cspParam);

            if (string.IsNullOrEmpty(@string))
            {
                return null;
            }
            else
            {
                byte[] xByte = UTF8Encoding.UTF8.GetBytes(@string);
                // false selects PKCS#1 v1.5 padding, so the UTF-8 bytes must fit in one block of
                // the key size in bytes minus 11.
                return Convert.ToBase64String(_rsacryptoService.Encrypt(xByte, false));
            }
        }

        public string? Decrypt(string? @string)
        {
            _cspParam = new CspParameters { KeyContainerName = _keyName };
            _rsacryptoService = new RSACryptoServiceProvider(_cspParam);

            if (string.IsNullOrEmpty(@string))
            {
                return null;
            }
            else
            {
                byte[] xByte = _rsacryptoService.Decrypt(Convert.FromBase64String(@string), false);
                return UTF8Encoding.UTF8.GetString(xByte);
            }
        }
    }
}
