/*
 * Encrypts and decrypts strings with TripleDES in ECB mode, using the MD5 digest of a key string
 * as the cipher key. The key string comes from the constructor or from a fixed default. Both
 * methods derive the cipher key the same way, so decryption needs the same key string that was
 * used to encrypt.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Evmeria.Core.Cryptography
{
    public class MD5CryptorEngine : ICryptorEngine
    {
        private readonly string _key;
        public MD5CryptorEngine() : this("<DEFAULT_CRYPTOR_KEY>")
        {
        }

        public MD5CryptorEngine(string encryptKey)
        {
            _key = encryptKey;
        }

        public string Encrypt(string @string)
        {

            if (string.IsNullOrEmpty(@string))
                throw new CryptorException("The string to encrypt is null or empty");

            byte[] toEncrypt = Encoding.UTF8.GetBytes(@string);

            MD5CryptoServiceProvider hashMd5 = new();
            // MD5 yields 16 bytes, which TripleDES accepts as a two-part key.
            byte[] key = hashMd5.ComputeHash(Encoding.UTF8.GetBytes(_key));
            hashMd5.Clear();

            // ECB needs no IV, so the output depends only on the key and the text. PKCS7 pads to
            // 8-byte blocks; for example, "hello" (5 bytes) becomes 8 bytes, which is 12 Base64
            // characters.
            TripleDESCryptoServiceProvider tripleDes = new()
            {
                Key = key,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            byte[] cTransform = tripleDes.CreateEncryptor().TransformFinalBlock(toEncrypt, 0, toEncrypt.Length);
            tripleDes.Clear();

            return Convert.ToBase64String(cTransform, 0, cTransform.Length);
        }

        public string Decrypt(string @string)
        {
            if (string.IsNullOrEmpty(@string))
                throw new CryptorException("The string to dencrypt is null or empty");

            // Input that is not Base64 throws FormatException here rather than CryptorException.
            byte[] toDecrypt = Convert.FromBase64String(@string);
            MD5CryptoServiceProvider hashMd5 = new();
            byte[] key = hashMd5.ComputeHash(Encoding.UTF8.GetBytes(_key));
            hashMd5.Clear();

            TripleDESCryptoServiceProvider tripleDes = new()
            {
                Key = key,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            byte[] cTransform = tripleDes.CreateDecryptor().TransformFinalBlock(toDecrypt, 0, toDecrypt.Length);

            tripleDes.Clear();

            return Encoding.UTF8.GetString(cTransform);
        }
    }
}
