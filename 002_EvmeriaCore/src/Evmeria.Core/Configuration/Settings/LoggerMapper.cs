/*
 * Merges client logger settings into base logger settings in place, letting a client value
 * override a base value only when the client value is set. Sinchronize walks the client loggers
 * and matches each to a base logger by Type, ignoring case. It then descends through that logger's
 * properties, parameters and levels, matching parameters by Name and levels by Type in the same
 * way. Client entries with no base match are ignored, and base entries the client lacks keep their
 * values.
 */
using System;

namespace Evmeria.Core.Configuration.Settings
{
    internal static class LoggerMapper
    {
        public static void Sinchronize(LoggerSettings loggerSettingsBase, LoggerSettings loggerSettingsClient)
        {
            loggerSettingsBase.LogPath = SinchronizePropertyValue(loggerSettingsBase.LogPath, loggerSettingsClient.LogPath);
            foreach (var loggerClient in loggerSettingsClient.Loggers)
            {
                // Find returns the first case-insensitive match, so if the base holds two loggers
                // of one Type only the first is updated. Both Loggers lists are used without a
                // null check, so they must be non-null.
                var loggerBase = loggerSettingsBase.Loggers.Find(l => string.Compare(l.Type, loggerClient.Type, true) == 0);
                if (loggerBase != null)
                {
                    SinchronizeLogger(loggerBase, loggerClient);
                }
            }
        }

        private static void SinchronizeLogger(Logger baseLogger, Logger newLogger)
        {
            baseLogger.Name = SinchronizePropertyValue(baseLogger.Name, newLogger.Name);
            baseLogger.Enabled = SinchronizePropertyValue(baseLogger.Enabled, newLogger.Enabled);
            if (newLogger.LoggerProperties != null)
            {
                // A client block with no base block gets a fresh empty target, so the client
                // values land somewhere; any fields the client leaves unset stay at the new
                // object's defaults.
                if (baseLogger.LoggerProperties == null)
                {
                    baseLogger.LoggerProperties = new LoggerProperties();
                }
                SinchronizeLoggerProperties(baseLogger.LoggerProperties, newLogger.LoggerProperties);
            }

            // Parameters and Levels on both sides are enumerated or searched without a null check,
            // so each must be non-null.
            foreach (var parameterClient in newLogger.Parameters)
            {
                var parameterBase = baseLogger.Parameters.Find(p => string.Compare(p.Name, parameterClient.Name, true) == 0);
                if (parameterBase != null)
                {
                    SinchronizeParameter(parameterBase, parameterClient);
                }
            }

            foreach (var levelClient in newLogger.Levels)
            {
                var levelBase = baseLogger.Levels.Find(l => string.Compare(l.Type, levelClient.Type, true) == 0);
                if (levelBase != null)
                {
                    SinchronizeLevel(levelBase, levelClient);
                }
            }
        }

        private static void SinchronizeLevel(LoggerLevel baseLevel, LoggerLevel newLevel)
        {
            baseLevel.Enabled = SinchronizePropertyValue(baseLevel.Enabled, newLevel.Enabled);
            // Same create-then-merge step as for a logger, applied to one level's own property
            // block.
            if (newLevel.LoggerProperties != null)
            {
                if (baseLevel.LoggerProperties == null)
                {
                    baseLevel.LoggerProperties = new LoggerProperties();
                }
                SinchronizeLoggerProperties(baseLevel.LoggerProperties, newLevel.LoggerProperties);
            }
        }

        private static void SinchronizeParameter(LoggerParameter baseParameter, LoggerParameter newParameter)
        {
            baseParameter.Enabled = SinchronizePropertyValue(baseParameter.Enabled, newParameter.Enabled);
            baseParameter.Format = SinchronizePropertyValue(baseParameter.Format, newParameter.Format);
        }

        /// <summary>
        /// Each field is merged on its own, so a client block can override FileName alone and keep
        /// the base ConnectionString.
        /// </summary>
        private static void SinchronizeLoggerProperties(LoggerProperties baseLoggerProperties, LoggerProperties newLoggerProperties)
        {
            baseLoggerProperties.FileName = SinchronizePropertyValue(baseLoggerProperties.FileName, newLoggerProperties.FileName);
            baseLoggerProperties.ArchiveAboveSize = SinchronizePropertyValue(baseLoggerProperties.ArchiveAboveSize, newLoggerProperties.ArchiveAboveSize);
            baseLoggerProperties.MaxArchiveFiles = SinchronizePropertyValue(baseLoggerProperties.MaxArchiveFiles, newLoggerProperties.MaxArchiveFiles);
            baseLoggerProperties.ParametersSeparator = SinchronizePropertyValue(baseLoggerProperties.ParametersSeparator, newLoggerProperties.ParametersSeparator);
            baseLoggerProperties.ConnectionString = SinchronizePropertyValue(baseLoggerProperties.ConnectionString, newLoggerProperties.ConnectionString);
            baseLoggerProperties.TableName = SinchronizePropertyValue(baseLoggerProperties.TableName, newLoggerProperties.TableName);
            baseLoggerProperties.Encoding = SinchronizePropertyValue(baseLoggerProperties.Encoding, newLoggerProperties.Encoding);
            baseLoggerProperties.CommandText = SinchronizePropertyValue(baseLoggerProperties.CommandText, newLoggerProperties.CommandText);
        }

        /// <summary>
        /// An empty client string cannot clear a base value: with base "logs", a client value of ""
        /// returns "logs" and "app" returns "app".
        /// </summary>
        private static string SinchronizePropertyValue(string baseValue, string newValue)
        {
            if (string.IsNullOrEmpty(newValue))
            {
                return baseValue;
            }

            return newValue;
        }

        /// <summary>
        /// Only null falls back to the base, so a client false overrides a base true, and a client
        /// null keeps a base value of 10.
        /// </summary>
        private static T? SinchronizePropertyValue<T>(T? baseValue, T? newValue) where T : struct
        {
            return newValue ?? baseValue ?? null;
        }
    }
}
