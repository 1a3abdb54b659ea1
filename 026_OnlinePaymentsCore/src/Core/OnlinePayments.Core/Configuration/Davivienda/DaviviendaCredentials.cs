/*
 * Holds Davivienda client credentials. ClientId and ClientSecret are stored encrypted, decrypted
 * on first read by calling Decrypt with the MD5 engine type, and the plaintext is cached in a
 * companion field. Scope and the certificate settings are plain values.
 */
using Evmeria.Core.Cryptography;
using Evmeria.Core.Extensions;

namespace OnlinePayments.Core.Configuration.Davivienda;

public class DaviviendaCredentials
{
    private string _clientId;
    private string _clientIdDecrypted;
    private string _clientSecret;
    private string _clientSecretDecrypted;
    public string ClientId
    {
        get
        {
            // Decrypts only while the cache is null or empty and the raw value has non-whitespace
            // text. A blank raw value returns the cache, which stays null until filled, and an
            // empty decryption result is tried again on the next read.
            if (_clientIdDecrypted.IsNullOrEmpty()
                && !_clientId.IsNullOrWhiteSpace())
            {
                _clientIdDecrypted = _clientId.Decrypt(CryptorEngineType.MD5);
            }

            return _clientIdDecrypted;
        }

        set { _clientId = value; }
    }

    public string ClientSecret
    {
        get
        {
            if (_clientSecretDecrypted.IsNullOrEmpty()
                && !_clientSecret.IsNullOrWhiteSpace())
            {
                _clientSecretDecrypted = _clientSecret.Decrypt(CryptorEngineType.MD5);
            }

            return _clientSecretDecrypted;
        }

        set { _clientSecret = value; }
    }

    public string Scope { get; set; }
    public string CertificateFileName { get; set; }
    public string CertificatePassword { get; set; }
}
