/*
 * Lazily created singleton factory whose resolver maps the key "PBKDF2" to a new CryptorHashPBKDF2
 * on every resolve and any other key to null. The extra resolver arguments are ignored.
 */
using Evmeria.Core.Shared.Factory;
using System;

namespace Evmeria.Core.Cryptography
{
    public class CryptorHashFactory : GenericFactory<string, ICryptorHash>
    {
        private static readonly Lazy<CryptorHashFactory> SingletonInstance = new(() => new CryptorHashFactory());
        public static CryptorHashFactory Instance => SingletonInstance.Value;

        private CryptorHashFactory()
        {
            base.ResolverExpression = (key, args) =>
            {
                return key switch
                {
                    HashAlgorithmType.PBKDF2 => new CryptorHashPBKDF2(),
                    _ => null
                };
            };
        }
    }
}
