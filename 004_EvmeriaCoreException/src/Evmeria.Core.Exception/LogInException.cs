/*
 * A login failure exception that carries an error code beside its message.
 */
using System;

namespace Evmeria.Core.Exception
{
    public class LogInException : System.Exception
    {
        /// <summary>
        /// Both shorter constructors chain to the two-argument one and fill missing values with
        /// empty strings.
        /// </summary>
        public LogInException()
            : this(string.Empty, string.Empty)

        {
        }

        /// <summary>
        /// The single argument is the message, while ErrorCode stays empty.
        /// </summary>
        public LogInException(string message)
            : this(string.Empty, message)
        {
        }

        public LogInException(string errorCode, string message)
            : base(message)
        {
            this.ErrorCode = errorCode;
        }

        public string ErrorCode { get; private set; }
    }
}
