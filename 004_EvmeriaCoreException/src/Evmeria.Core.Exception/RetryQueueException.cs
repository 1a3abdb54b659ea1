/*
 * A retry queue exception: every constructor needs a message, and one also wraps the inner
 * exception that caused it.
 */
using System;
namespace Evmeria.Core.Exception
{
    public class RetryQueueException : System.Exception
    {
        public RetryQueueException(string message) :
            base(message)
        {
        }

        public RetryQueueException(String message, System.Exception innerException) :
            base(message, innerException)
        {
        }
    }
}
