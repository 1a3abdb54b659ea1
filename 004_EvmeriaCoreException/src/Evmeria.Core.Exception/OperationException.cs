/*
 * An operation failure exception built straight on System.Exception, with an optional message.
 */
using System;
namespace Evmeria.Core.Exception
{
    public class OperationException : System.Exception
    {
        public OperationException()
        {
        }

        public OperationException(string message)
            : base(message)
        {
        }
    }
}
