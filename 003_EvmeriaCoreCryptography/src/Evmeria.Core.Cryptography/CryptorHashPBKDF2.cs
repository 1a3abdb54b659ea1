/*
 * Hashes strings with PBKDF2 and checks a candidate by rehashing it with the same salt and
 * comparing the Base64 text. The salt is passed either separately, as in VerifyHash, or after a
 * "}.{" separator, as VerifyComputedHash expects. The joined form is what HashResponse.Computed
 * produces.
 */
using Microsoft.AspNetCore.Cryptography.KeyDerivation;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Evmeria.Core.Cryptography
{
    public class CryptorHashPBKDF2 : ICryptorHash
    {
        public HashResponse ComputeHash(string @string, bool randamSalt = true)
        {
            byte[] salt = new byte[16];

            // With randamSalt false the salt stays 16 zero bytes. That is the same salt the verify
            // methods use when given an empty salt, so such hashes still verify.
            if (randamSalt)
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

        public bool VerifyComputedHash(string @string, string hashed)
        {
            if (hashed.Contains("}.{").Equals(false))
            {
                throw new CryptorException($"The computed string '{hashed}' does not have a valid format. Please check that the computed string is hash}}.{{salt foramted.");
            }

            // Base64 contains no braces, so the hash and the salt split cleanly. An empty salt
            // after the separator means the 16 zero-byte salt.
            string[] splitted = hashed.Split(new string[] { "}.{" }, StringSplitOptions.None);
            string hash = splitted[0];
            string salt = splitted[1];

            byte[] bsalt = string.IsNullOrEmpty(salt) ? new byte[16] : Convert.FromBase64String(salt);

            return GetPBKDF2Hash(@string, bsalt).Equals(hash);
        }

        public bool VerifyHash(string @string, string hashed, string salt = null)
        {
            byte[] bsalt = string.IsNullOrEmpty(salt) ? new byte[16] : Convert.FromBase64String(salt);

            return GetPBKDF2Hash(@string, bsalt).Equals(hashed);
        }

        private static string GetPBKDF2Hash(string @string, byte[] salt)
        {
            // HMAC-SHA1 with 50000 iterations and 32 output bytes gives a 44-character Base64
            // string. Changing any of these values makes every stored hash fail to verify.
            return Convert.ToBase64String(KeyDerivation.Pbkdf2(
                  password: @string,
                  salt: salt,
                  prf: KeyDerivationPrf.HMACSHA1,
                  iterationCount: 50000,
                  numBytesRequested: 256 / 8
              ));
        }
    }
}
