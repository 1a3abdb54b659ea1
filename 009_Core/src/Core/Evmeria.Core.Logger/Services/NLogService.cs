/*
 * Turns the validated loggers into an NLog configuration and writes events through it. The
 * constructor calls LoadConfiguration, which creates one target per logger and enabled level and
 * ties each to a rule for exactly that level. It then installs the configuration in LogManager and
 * seeds a property dictionary. Each level method goes through WriteLog, which holds a write lock,
 * refreshes the dictionary for the event, copies it onto the logger as properties and logs an
 * empty message. The content therefore reaches the targets only through those properties.
 */
namespace Evmeria.Core.Logger.Services
{
    using Evmeria.Core.Configuration;
    using Evmeria.Core.Extensions;
    using Evmeria.Core.Logger.Entity;
    using Evmeria.Core.Logger.External.NLog.Factory;
    using Evmeria.Core.Logger.Helpers;
    using Evmeria.Core.Logger.Interfaces;
    using Evmeria.Core.Logger.Loggers;
    using Evmeria.Core.Shared.Factory;
    using NLog;
    using NLog.Common;
    using NLog.Config;
    using NLog.Layouts;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading;

    /// <summary>
    /// Used to manage logs.
    /// </summary>
    internal class NLogService : ILoggerService
    {
        /// <summary>
        /// Assigned only when at least one target was created.
        /// </summary>
        private Logger _logger;
        /// <summary>
        /// One entry per allowed parameter plus NewlineSeparator. It is overwritten for each event
        /// and shared between calls, which is why WriteLog holds the lock.
        /// </summary>
        private Dictionary<string, object> _propertyValues;
        private readonly ReaderWriterLockSlim _readerWriterLockSlim;

        /// <summary>
        /// Initialize an instance of <see cref="NLogService"/>
        /// </summary>
        public NLogService(string logPath, List<LoggerBase> loggers)
        {
            _readerWriterLockSlim = new ReaderWriterLockSlim();

            LoadConfiguration(logPath, loggers);
        }

        /// <inheritdoc />
        public ILoggerService Debug(string message, Exception exception = null, LogExtendedProperties logExtendedProperties = null)
        {
            WriteLog(message, LoggerLevel.Debug, exception, logExtendedProperties);

            return this;
        }

        /// <inheritdoc />
        public ILoggerService Error(string message, Exception exception = null, LogExtendedProperties logExtendedProperties = null)
        {
            WriteLog(message, LoggerLevel.Error, exception, logExtendedProperties);

            return this;
        }

        /// <inheritdoc />
        public ILoggerService Error(Exception exception, LogExtendedProperties logExtendedProperties = null)
        {
            return Error(null, exception, logExtendedProperties);
        }

        /// <inheritdoc />
        public ILoggerService Info(string message, Exception exception = null, LogExtendedProperties logExtendedProperties = null)
        {
            WriteLog(message, LoggerLevel.Info, exception, logExtendedProperties);

            return this;
        }

        /// <inheritdoc />
        public ILoggerService Trace(string message, Exception exception = null, LogExtendedProperties logExtendedProperties = null)
        {
            WriteLog(message, LoggerLevel.Trace, exception, logExtendedProperties);

            return this;
        }

        /// <inheritdoc />
        public ILoggerService Warn(string message, Exception exception = null, LogExtendedProperties logExtendedProperties = null)
        {
            WriteLog(message, LoggerLevel.Warn, exception, logExtendedProperties);

            return this;
        }

        private void LoadConfiguration(string logPath, List<LoggerBase> loggers)
        {
            // NLog's own internal messages go to the same file LogHelper writes to, and WriteLog's
            // catch reuses this path.
            InternalLogger.LogFile = logPath;

            var loggingConfiguration = new LoggingConfiguration();

            foreach (var loggerBase in loggers)
            {
                foreach (var loggerLevel in loggerBase.Levels)
                {
                    // TargetFactory receives the logger and level as constructor arguments; a null
                    // result means no target class exists for this logger type.
                    var targetInstance = TargetFactory.Instance.GetInstance(loggerBase.Type, Scope.Transient, new object[] { loggerBase, loggerLevel });

                    if (targetInstance is null)
                    {
                        LogHelper.WriteInternalLog(logPath, $"{Constants.LoggerParam}: Logger Type '{loggerBase.Type}' is not supported by {nameof(NLogService)}");
                        continue;
                    }

                    loggingConfiguration.AddTarget(targetInstance.Name, targetInstance.Target);

                    var logLevel = LogLevel.FromString(loggerLevel.Type);

                    // Minimum and maximum are the same level, so a target set up for Error
                    // receives only Error events.
                    var loggingRule = new LoggingRule("*", logLevel, logLevel, targetInstance.Target);

                    loggingConfiguration.LoggingRules.Add(loggingRule);

                    loggingRule.EnableLoggingForLevel(logLevel);
                }
            }

            // Without targets the method stops before replacing LogManager.Configuration and
            // before creating the logger.
            if (loggingConfiguration.AllTargets.Count == 0)
            {
                LogHelper.WriteInternalLog(logPath, $"No found 'Logger' enabled or supported by {nameof(NLogService)}");
                return;
            }

            InitializeProperties();

            // LogManager.Configuration is process-wide, so each NLogService that gets this far
            // replaces the configuration for every caller.
            LogManager.Configuration = loggingConfiguration;

            _logger = LogManager.GetCurrentClassLogger();

            // NLog rethrows its own errors only while a debugger is attached; WriteLog's catch
            // then records them.
            _logger.Factory.ThrowExceptions = Debugger.IsAttached;
        }

        private void InitializeProperties()
        {
            _propertyValues = new Dictionary<string, object>();

            // Every allowed name starts as null, so each property is set on the logger even when
            // nothing supplies a value.
            Constants.AllowedLogParameters.ForEach(p =>
            {
                _propertyValues.Add(p, null);
            });

            _propertyValues[Constants.MachineNameParam] = Environment.MachineName;

            // Null-conditional access means missing app settings give a single space here.
            _propertyValues[Constants.SystemNameParam] = $"{ConfigurationManager.AppSettings?.SystemName} {ConfigurationManager.AppSettings?.AppName}";

            _propertyValues[Constants.NewlineSeparatorParam] = "".PadLeft(100, Constants.DefaultCharValueNewlineSeparatorParam);
        }

        private void SetPropertiesValues(string message, LoggerLevel level, Exception exception, LogExtendedProperties logExtendedProperties)
        {
            // Taken once, so Date and CreatedAtInt describe the same instant.
            var now = DateTime.Now;

            _propertyValues[Constants.DateParam] = now;

            // A null or empty message, as from Error(exception), is stored as a dash.
            _propertyValues[Constants.MessageParam] = string.IsNullOrEmpty(message) ? Constants.DefaultValueMessageParam : message;

            _propertyValues[Constants.ExceptionParam] = exception?.GetFullExceptionMessage();

            _propertyValues[Constants.LevelParam] = level;

            _propertyValues[Constants.LoggerParam] = logExtendedProperties?.LoggerName;

            _propertyValues[Constants.ProcessNameParam] = logExtendedProperties?.ProcessName;

            _propertyValues[Constants.TraceIdParam] = logExtendedProperties?.TraceId;

            _propertyValues[Constants.SubProcessNameParam] = logExtendedProperties?.SubProcessName;

            _propertyValues[Constants.PayloadParam] = logExtendedProperties?.Payload;

            _propertyValues[Constants.Extra1Param] = logExtendedProperties?.Extra1;

            _propertyValues[Constants.Extra2Param] = logExtendedProperties?.Extra2;

            _propertyValues[Constants.Extra3Param] = logExtendedProperties?.Extra3;

            // The hour-precision yyyyMMddHH text is parsed into a long, a ten-digit integer.
            _propertyValues[Constants.CreatedAtIntParam] = Convert.ToInt64(now.ToString(Constants.CreatedAtIntFormat));

            // Callsite carries the exception's stack trace, or null when there is no exception.
            _propertyValues[Constants.CallsiteParam] = exception?.StackTrace;

            // Every dictionary entry, null ones included, is copied, overwriting each value the
            // previous event set.
            foreach(var propertyValue in _propertyValues)
            {
                _logger.SetProperty(propertyValue.Key, propertyValue.Value);
            }
        }

        private void WriteLog(string message, LoggerLevel level, Exception exception, LogExtendedProperties logExtendedProperties)
        {
            // The lock spans both setting the properties and the log call, so another call on this
            // instance cannot swap the values between them.
            _readerWriterLockSlim.EnterWriteLock();

            try
            {
                SetPropertiesValues(message, level, exception, logExtendedProperties);

                switch (level)
                {
                    case LoggerLevel.Trace:

                        // The message is empty; the text travels in the Message property.
                        _logger.Trace(string.Empty);
                        break;
                    case LoggerLevel.Debug:

                        _logger.Debug(string.Empty);
                        break;
                    case LoggerLevel.Info:

                        _logger.Info(string.Empty);
                        break;
                    case LoggerLevel.Warn:

                        _logger.Warn(string.Empty);
                        break;
                    case LoggerLevel.Error:

                        _logger.Error(string.Empty);
                        break;
                }                
            }
            catch (Exception ex)
            {
                // Failures while setting properties or logging are written to the internal log
                // file and not rethrown.
                LogHelper.WriteInternalLog(InternalLogger.LogFile, $"Error writting the log. Mhetod called '{nameof(WriteLog)}'", ex);
            }
            finally
            {
                _readerWriterLockSlim.ExitWriteLock();
            }
        }
    }
}
