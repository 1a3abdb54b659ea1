using Evmeria.Core.Logger.Entity;
using System;

namespace Evmeria.Core.Logger.Interfaces
{
    /// <summary>
    /// Represents the logger service methods.
    /// </summary>
    public interface ILoggerService
    {
        #region Create Logs
        /// <summary>
        /// Creates a new <see cref="LoggerLevel.Trace"/> log.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">A exception. Optional.</param>
        /// <param name="logExtendedProperties">An object with custom properties of log-level scope. Optional.</param>
        ILoggerService Trace(string message, Exception exception = null, LogExtendedProperties logExtendedProperties = null);

        /// <summary>
        /// Creates a new <see cref="LoggerLevel.Debug"/> log.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">A exception. Optional.</param>
        /// <param name="logExtendedProperties">An object with custom properties of log-level scope. Optional.</param>
        ILoggerService Debug(string message, Exception exception = null, LogExtendedProperties logExtendedProperties = null);

        /// <summary>
        /// Creates a new <see cref="LoggerLevel.Info"/> log.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">A exception. Optional.</param>
        /// <param name="logExtendedProperties">An object with custom properties of log-level scope. Optional.</param>
        ILoggerService Info(string message, Exception exception = null, LogExtendedProperties logExtendedProperties = null);

        /// <summary>
        /// Creates a new <see cref="LoggerLevel.Warn"/> log.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">A exception. Optional.</param>
        /// <param name="logExtendedProperties">An object with custom properties of log-level scope. Optional.</param>
        ILoggerService Warn(string message, Exception exception = null, LogExtendedProperties logExtendedProperties = null);

        /// <summary>
        /// Creates a new <see cref="LoggerLevel.Error"/> log.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">A exception. Optional.</param>
        /// <param name="logExtendedProperties">An object with custom properties of log-level scope. Optional.</param>
        ILoggerService Error(string message, Exception exception = null, LogExtendedProperties logExtendedProperties = null);

        /// <summary>
        /// Creates a new <see cref="LoggerLevel.Error"/> log.
        /// </summary>
        /// <param name="exception">A exception.</param>
        /// <param name="logExtendedProperties">An object with custom properties of log-level scope. Optional.</param>
        ILoggerService Error(Exception exception, LogExtendedProperties logExtendedProperties = null);
        #endregion
    }
}
