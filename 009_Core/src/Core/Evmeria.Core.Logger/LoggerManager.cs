/*
 * Builds the list of configured loggers that passed validation, once, in the static constructor,
 * and hands it to a new NLogService on each GetLogger call. Each enabled entry is checked against
 * LoggerType, created through LoggerFactory, and filled from its settings. It is kept only if it
 * reported no errors. Every rejection is written to the internal log file under the configured
 * LogPath.
 */
namespace Evmeria.Core.Logger
{
    using Evmeria.Core.Configuration;
    using Evmeria.Core.Logger.Entity;
    using Evmeria.Core.Logger.Factory;
    using Evmeria.Core.Logger.Helpers;
    using Evmeria.Core.Logger.Interfaces;
    using Evmeria.Core.Logger.Loggers;
    using Evmeria.Core.Logger.Services;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Used to process logger configurations.
    /// </summary>
    internal static class LoggerManager
    {
        private static List<LoggerBase> _loggers = new List<LoggerBase>();
        private static readonly string _logPath;

        static LoggerManager()
        {
            var loggerConfiguration = ConfigurationManager.LoggerSettings;

            _logPath = Path.Combine(loggerConfiguration.LogPath, Constants.DefaultLogFileName);

            var loggersEnabled = loggerConfiguration.Loggers.Where(l => l.Enabled.Value);

            foreach (var logger in loggersEnabled)
            {
                // The type is a string, and Enum.IsDefined matches it exactly, case included,
                // against LoggerType member names.
                if (!Enum.IsDefined(typeof(LoggerType), logger.Type))
                {
                    LogHelper.WriteInternalLog(_logPath, $"Logger: Logger Type '{logger.Type}' is not supported.");
                    continue;
                }

                // The shared log path is copied into each entry before CreateLogger reads it.
                logger.LogPath = loggerConfiguration.LogPath;

                var loggerParse = (LoggerType)Enum.Parse(typeof(LoggerType), logger.Type);

                var loggerObj = LoggerFactory.Instance.GetLogger(loggerParse);

                if (loggerObj is null)
                {
                    LogHelper.WriteInternalLog(_logPath, $"Logger: Logger Type '{logger.Type}' is not supported.");
                    continue;
                }                

                loggerObj.CreateLogger(logger);

                // A logger with any validation error is left out entirely, and all of its errors
                // are written.
                if(loggerObj.Errors.Count > 0)
                {
                    LogHelper.WriteInternalLog(_logPath, loggerObj.Errors);
                    continue;
                }

                _loggers.Add(loggerObj);
            }

            // With no usable logger, GetLogger still returns a service, built over the empty list.
            if (_loggers.Count == 0)
            {
                LogHelper.WriteInternalLog(_logPath, $"No found 'LoggerType' enabled or supported.");
                return;
            }
        }

        /// <summary>
        /// Gets an instance of <see cref="ILoggerService"/>
        /// </summary>
        /// <returns>An instance of <see cref="ILoggerService"/></returns>
        public static ILoggerService GetLogger()
        {
            return new NLogService(_logPath, _loggers);
        }
    }
}
