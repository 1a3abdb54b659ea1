/*
 * Salted hash contract. VerifyHash takes the salt separately, while VerifyComputedHash takes the
 * hash and salt joined in one string.
 */
namespace Evmeria.Core.Cryptography
{
    public interface ICryptorHash
    {
        HashResponse ComputeHash(string @string, bool randamSalt = true);

        bool VerifyHash(string @string, string hashed, string? salt = null);

        bool VerifyComputedHash(string @string, string hashed);
    }
}
