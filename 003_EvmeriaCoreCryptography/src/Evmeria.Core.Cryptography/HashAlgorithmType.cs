/*
 * Key constants for CryptorHashFactory. The class is internal, so other assemblies must pass the
 * literal string.
 */
namespace Evmeria.Core.Cryptography
{
    internal static class HashAlgorithmType
    {
        public const string PBKDF2 = "PBKDF2";
    }
}
