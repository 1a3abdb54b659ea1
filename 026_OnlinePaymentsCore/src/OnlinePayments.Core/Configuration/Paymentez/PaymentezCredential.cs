/*
 * Holds one Paymentez app code and secret key. Each is stored encrypted and, on first read,
 * decrypted with a new MD5CryptorEngine, then cached in a companion field.
 */
using Evmeria.Core.Cryptography;
using Evmeria.Core.Extensions;

namespace OnlinePayments.Core.Configuration.Paymentez;

public class PaymentezCredential
{
    private string _appCode;
    private string _appCodeDecrypted;

    private string _secretKey;
    private string _secretKeyDecrypted;

    public string AppCode
    {
        get
        {
            // Decrypts only while no non-empty plaintext is cached and the raw value is not blank.
            // Otherwise it returns the cached field, which is null if it was never filled.
            if (_appCodeDecrypted.IsNullOrEmpty()
                && !_appCode.IsNullOrWhiteSpace())
            {
                _appCodeDecrypted = new MD5CryptorEngine().Decrypt(_appCode);
            }

            return _appCodeDecrypted;
        }

        set { _appCode = value; }
    }

    public string SecretKey
    {
        get
        {
            if (_secretKeyDecrypted.IsNullOrEmpty()
                && !_secretKey.IsNullOrWhiteSpace())
            {
                _secretKeyDecrypted = new MD5CryptorEngine().Decrypt(_secretKey);
            }

            return _secretKeyDecrypted;
        }

        set { _secretKey = value; }
    }
}
