/*
 * Holds the Wompi public, private and integrity keys. Each setter stores the encrypted text, and
 * each getter decrypts it on first read with a new MD5CryptorEngine. The plaintext is then cached
 * in a companion field, so later reads skip decryption.
 */
using Evmeria.Core.Cryptography;
using Evmeria.Core.Extensions;

namespace OnlinePayments.Core.Configuration.Wompi;

public class WompiCredentials
{
    private string _publicKey;
    private string _publicKeyDecrypted;
    private string _privateKey;
    private string _privateKeyDecrypted;
    private string _integrityKey;
    private string _integrityKeyDecrypted;

    public string PublicKey
    {
        get
        {
            // Decryption runs only when the cache is null or empty and the raw key has
            // non-whitespace text. A blank raw key returns the cache, which is null until filled,
            // and an empty decryption result is tried again on the next read.
            if (_publicKeyDecrypted.IsNullOrEmpty()
                && !_publicKey.IsNullOrWhiteSpace())
            {
                _publicKeyDecrypted = new MD5CryptorEngine().Decrypt(_publicKey);
            }

            return _publicKeyDecrypted;
        }

        set { _publicKey = value; }
    }

    public string PrivateKey
    {
        get
        {
            if (_privateKeyDecrypted.IsNullOrEmpty()
                && !_privateKey.IsNullOrWhiteSpace())
            {
                _privateKeyDecrypted = new MD5CryptorEngine().Decrypt(_privateKey);
            }

            return _privateKeyDecrypted;
        }

        set { _privateKey = value; }
    }

    public string IntegrityKey
    {
        get
        {
            if (_integrityKeyDecrypted.IsNullOrEmpty()
                && !_integrityKey.IsNullOrWhiteSpace())
            {
                _integrityKeyDecrypted = new MD5CryptorEngine().Decrypt(_integrityKey);
            }

            return _integrityKeyDecrypted;
        }

        set { _integrityKey = value; }
    }
}
