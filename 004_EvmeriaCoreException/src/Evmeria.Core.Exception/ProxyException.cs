/*
 * A proxy failure exception built straight on System.Exception, with or without a message.
 */
using System;
namespace Evmeria.Core.Exception
{
    public class ProxyException : System.Exception
    {
        public ProxyException()
        {
        }

        public ProxyException(string message)
            : base(message)
        {
        }
    }
}
