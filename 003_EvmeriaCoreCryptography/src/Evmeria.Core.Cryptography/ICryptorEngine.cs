/*
 * Reversible string encryption contract: Decrypt must accept whatever the same engine's Encrypt
 * returned.
 */
namespace Evmeria.Core.Cryptography
{
    public interface ICryptorEngine
    {
        string Encrypt(string @string);

        string Decrypt(string @string);
    }
}
