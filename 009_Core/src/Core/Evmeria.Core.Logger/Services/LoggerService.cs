/*
 * Public entry point for logging, registered as transient. Each instance asks LoggerManager for a
 * fresh NLogService and forwards every call to it unchanged.
 */
namespace Evmeria.Core.Logger.Services
{
    using Evmeria.Core.Logger.Entity;
    using Evmeria.Core.Logger.Interfaces;
    using Evmeria.Core.Shared.Attributes;
    using Evmeria.Core.Shared.Enums;
    using System;

    /// <summary>
    /// Used to manage logs.
    /// </summary>
    [RegisterDependency(Lifespan = Lifespan.Transient)]
    public class LoggerService : ILoggerService
    {
        /// <summary>
        /// Set once in the constructor; every level method delegates to it.
        /// </summary>
        private readonly ILoggerService _loggerService;

        /// <summary>
        /// Initialize an instance of <see cref="LoggerService"/>
        /// </summary>
        public LoggerService()
        {
            // Each construction builds a new NLogService, which rebuilds NLog's configuration and
            // replaces it process-wide.
            _loggerService = LoggerManager.GetLogger();
        }

        /// <inheritdoc />
        public ILoggerService Debug(string message, Exception exception = null, LogExtendedProperties logExtendedProperties = null)
        {
            // Returns whatever the inner service returns, so chained calls continue on the
            // NLogService instance rather than on this wrapper.
            return _loggerService.Debug(message, exception, logExtendedProperties);
        }

        /// <inheritdoc />
        public ILoggerService Error(string message, Exception exception = null, LogExtendedProperties logExtendedProperties = null)
        {
            return _loggerService.Error(message, exception, logExtendedProperties);
        }

        /// <inheritdoc />
        public ILoggerService Error(Exception exception, LogExtendedProperties logExtendedProperties = null)
        {
            // Goes through this class's own Error overload with a null message, which NLogService
            // records as a dash.
            return Error(null, exception, logExtendedProperties);
        }

        /// <inheritdoc />
        public ILoggerService Info(string message, Exception exception = null, LogExtendedProperties logExtendedProperties = null)
        {
            return _loggerService.Info(message, exception, logExtendedProperties);
        }

        /// <inheritdoc />
        public ILoggerService Trace(string message, Exception exception = null, LogExtendedProperties logExtendedProperties = null)
        {
            return _loggerService.Trace(message, exception, logExtendedProperties);
        }

        /// <inheritdoc />
        public ILoggerService Warn(string message, Exception exception = null, LogExtendedProperties logExtendedProperties = null)
        {
            return _loggerService.Warn(message, exception, logExtendedProperties);
        }
    }
}
