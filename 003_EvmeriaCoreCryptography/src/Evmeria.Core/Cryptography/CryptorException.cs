/*
 * Exception raised by the cryptography classes for empty input and for encrypted or hashed strings
 * in the wrong format.
 */
using System;

namespace Evmeria.Core.Cryptography
{
    public class CryptorException: Exception
    {
        public CryptorException(string message) : base(message)
        {
                
        }

        public CryptorException(string message, Exception innerException) : base(message, innerException)
        {
                
        }
    }
}
