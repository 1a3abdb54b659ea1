/*
 * Encrypts strings with AES under a freshly generated key and IV on each call, and decrypts them
 * from one string that carries the ciphertext, key and IV joined by a separator marker. Encrypt
 * builds Base64 cipher, marker, Base64 key, marker, Base64 IV. Decrypt splits that same layout and
 * builds the decryptor from the embedded key and IV, so no state is kept between calls.
 * IsEncrypted only tests whether the marker is present.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace Evmeria.Core.Cryptography
{
    public class AESCrytorEngine : ICryptorEngine
    {
        /// <summary>
        /// Separator between the three Base64 parts. None of its characters occur in Base64, so
        /// splitting on it cannot cut inside a part.
        /// </summary>
        private const string CryptorSign = "]}.{[";
        public AESCrytorEngine()
        {
                
        }

        public bool IsEncrypted(string @string)
        {
            // This is a plain substring test, so any text containing the marker counts, even when
            // the parts around it are not valid Base64.
            return @string.Contains(CryptorSign).Equals(true);
        }

        public string Encrypt(string @string)
        {
            string? result = string.Empty;

            // A new AesManaged instance generates a random key and IV, so encrypting the same text
            // twice gives different output.
            using (AesManaged aesCryptoProvider = new AesManaged())
            {
                ICryptoTransform cryptoEncryptTransform = aesCryptoProvider.CreateEncryptor(aesCryptoProvider.Key, aesCryptoProvider.IV);

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoEncryptTransform, CryptoStreamMode.Write))
                    {
                        // Disposing the writer also closes the crypto stream, which writes the
                        // final padded block; ToArray below runs after that, so the ciphertext is
                        // complete. For "hello", the 5 bytes pad to one 16-byte block, which is 24
                        // Base64 characters.
                        using (StreamWriter writer = new StreamWriter(cryptoStream))
                        {
                            writer.Write(@string);
                        }
                        string key = Convert.ToBase64String(aesCryptoProvider.Key);
                        string iV = Convert.ToBase64String(aesCryptoProvider.IV);

                        byte[] encrypted = memoryStream.ToArray();

                        string encryptString = Convert.ToBase64String(encrypted);

                        result = $"{encryptString}{CryptorSign}{key}{CryptorSign}{iV}";
                    }
                }
            }

            return result;
        }

        public string Decrypt(string @string)
        {
            if(@string.Contains(CryptorSign).Equals(false))
            {
                throw new CryptorException($"The computed string '{@string}' does not have a valid format. Please chekc that the encrypted string format is EncryptedString{CryptorSign}Key{CryptorSign}IV (IV = Initialization Vector).");
            }
            string result = string.Empty;

            // Well-formed input yields exactly three parts. Input with only one marker fails at
            // splitted[2] with an index error, and any parts after the third are ignored.
            string[] splitted = @string.Split(new string[] { CryptorSign }, StringSplitOptions.None);
            string encryptedString = splitted[0];
            string key = splitted[1];
            string iv = splitted[2];

            using (AesManaged aesCryptoProvider = new AesManaged())
            {
                byte[] encryptedByteArray = Convert.FromBase64String(encryptedString);

                byte[] encryptionKey = Convert.FromBase64String(key);
                byte[] initializationVector = Convert.FromBase64String(iv);

                // The provider's own random key is not used here; the decryptor is built from the
                // embedded key and IV. A wrong key usually shows up as a padding error while
                // reading.
                ICryptoTransform cryptoDecryptTransform = aesCryptoProvider.CreateDecryptor(encryptionKey, initializationVector);

                using (MemoryStream memoryStream = new MemoryStream(encryptedByteArray))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoDecryptTransform, CryptoStreamMode.Read))
                    {
                        using (StreamReader reader = new StreamReader(cryptoStream))
                        {
                            result = reader.ReadToEnd();
                        }
                    }
                }
            }

            return result;
        }
    }
}
