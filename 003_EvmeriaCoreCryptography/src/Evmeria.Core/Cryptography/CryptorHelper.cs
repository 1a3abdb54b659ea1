/*
 * Static entry point for hashing and encryption. Encrypt and Decrypt choose an engine by
 * CryptorEngineType, either the shared default instance or a new one built with the given key, and
 * delegate to it. The PBKDF2 methods repeat CryptorHashPBKDF2's logic. HashResponse holds a hash
 * and its salt and can join them into the "hash}.{salt" form that VerifyComputedPBKDF2Hash parses.
 * The SHA-256 and MD5 helpers return lowercase hex.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using Microsoft.AspNetCore.Cryptography.KeyDerivation;

namespace Evmeria.Core.Cryptography
{
    public static class CryptorHelper
    {
        private static readonly MD5CryptorEngine _md5CrytorEngine;
        private static readonly RsacCryptographyEngine _rsacCrytorEngine;
        private static readonly AESCrytorEngine _aesCrytorEngine;

        /// <summary>
        /// Runs once, when the class is first used; these instances then serve every call that
        /// passes no key.
        /// </summary>
        static CryptorHelper()
        {
            _md5CrytorEngine = new MD5CryptorEngine();
            _rsacCrytorEngine = new RsacCryptographyEngine();
            _aesCrytorEngine = new AESCrytorEngine();
        }

        public static bool IsAESEncrypted(string @string)
        {
            return _aesCrytorEngine.IsEncrypted(@string);
        }

        public static HashResponse ComputePBKDF2Hash(string @string, bool randamSalt = true)
        {
            byte[] salt = new byte[16];

            if(randamSalt)
            {
                using (RandomNumberGenerator rngCsp = RandomNumberGenerator.Create())
                {
                    rngCsp.GetBytes(salt);
                }
            }

            string valueHashed = GetPBKDF2Hash(@string, salt);
            string Salt = Convert.ToBase64String(salt);

            return new HashResponse()
            {
                ValueHashed = valueHashed,
                Salt = Salt
            };
        }

        public static bool VerifyPBKDF2Hash(string @string, string hashed, string salt = null)
        {
            // A null or empty salt means 16 zero bytes, which matches ComputePBKDF2Hash called
            // with randamSalt false.
            byte[] bsalt = string.IsNullOrEmpty(salt) ? new byte[16] : Convert.FromBase64String(salt);

            return GetPBKDF2Hash(@string, bsalt).Equals(hashed);
        }

        public static bool VerifyComputedPBKDF2Hash(string @string, string hashed)
        {
            if (hashed.Contains("}.{").Equals(false))
            {
                throw new CryptorException($"The computed string '{hashed}' does not have a valid format. Please check that the computed string is hash}}.{{salt formatted.");
            }

            string[] splitted = hashed.Split(new string[] { "}.{" }, StringSplitOptions.None);
            string hash = splitted[0];
            string salt = splitted[1];

            byte[] bsalt = string.IsNullOrEmpty(salt) ? new byte[16] : Convert.FromBase64String(salt);

            return GetPBKDF2Hash(@string, bsalt).Equals(hash);
        }

        /// <summary>
        /// Uses the MD5 engine by default. A null or whitespace cryptorKey selects the shared
        /// default engine for the chosen type.
        /// </summary>
        public static string Encrypt(string @string, CryptorEngineType cryptorEngineType = CryptorEngineType.MD5, string? cryptorKey = null)
        {
            ICryptorEngine cryptorEngine = GetCryptorEngine(cryptorEngineType, cryptorKey);

            return cryptorEngine.Encrypt(@string);
        }

        public static string Decrypt(string @string, CryptorEngineType cryptorEngineType = CryptorEngineType.MD5, string? cryptorKey = null)
        {
            ICryptorEngine cryptorEngine = GetCryptorEngine(cryptorEngineType, cryptorKey);

            return cryptorEngine.Decrypt(@string);
        }

        public static string ComputeSha256Hash(string data) 
        {
            // Create a SHA256
            using (SHA256 sha256Hash = SHA256.Create())
            {
                // ComputeHash - returns byte array
                byte[] bytes = sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(data));

                // Convert byte array to a string
                StringBuilder builder = new();
                // Each byte becomes two lowercase hex digits, so the 32-byte digest gives 64
                // characters.
                for (int i = 0; i < bytes.Length; i++)
                {
                    builder.Append(bytes[i].ToString("x2"));
                }

                return builder.ToString();
            }
        }

        public static string ComputeMD5Hash(string data)
        {
            MD5 md5Hash = MD5.Create();

            // ASCII encoding turns each non-ASCII character into '?', so for such input the result
            // differs from an MD5 of the UTF-8 bytes. The result is always 32 hex characters.
            var toBeComputed = Encoding.ASCII.GetBytes(data);
            byte[] bytes = md5Hash.ComputeHash(toBeComputed);
            StringBuilder builder = new();
            for (int i = 0; i < bytes.Length; i++)
            {
                builder.Append(bytes[i].ToString("x2"));
            }

            return builder.ToString();
        }

        private static ICryptorEngine GetCryptorEngine(CryptorEngineType cryptorEngineType, string? key = null)
        {
            switch (cryptorEngineType)
            {
                case CryptorEngineType.MD5:
                    {
                        // A non-blank key builds a fresh engine for that key; otherwise the shared
                        // instance is reused.
                        return !string.IsNullOrWhiteSpace(key) ? new MD5CryptorEngine(key) : _md5CrytorEngine;
                    }
                case CryptorEngineType.RSAC:
                    {
                        return !string.IsNullOrWhiteSpace(key) ? new RsacCryptographyEngine(key) : _rsacCrytorEngine;
                    }
                case CryptorEngineType.AES:
                    {
                        return !string.IsNullOrWhiteSpace(key) ? new AESCrytorEngine() : _aesCrytorEngine;
                    }
                // Values outside the enum return null.
                default: return null;
            }
        }

        private static string GetPBKDF2Hash(string @string, byte[] salt)
        {
            // Uses the same parameters as CryptorHashPBKDF2, so a hash made by either class
            // verifies with the other.
            return Convert.ToBase64String(KeyDerivation.Pbkdf2(
                  password: @string,
                  salt: salt,
                  prf: KeyDerivationPrf.HMACSHA1,
                  iterationCount: 50000,
                  numBytesRequested: 256 / 8
              ));
        }
    }

    /// <summary>
    /// The numeric values are explicit; Aes is an alias with the same value as AES.
    /// </summary>
    public enum CryptorEngineType
    { 
        MD5 = 0,
        RSAC = 1,
        AES = 2,
        Aes = AES
    }

    public struct HashResponse
    { 
        public string ValueHashed { get; set; }
        public string Salt { get; set; }

        /// <summary>
        /// The doubled braces escape to literal ones, giving "hash}.{salt": for example, a
        /// 44-character hash, then "}.{", then a 24-character salt.
        /// </summary>
        public string Computed => $"{ValueHashed}}}.{{{Salt}";
    }
}
