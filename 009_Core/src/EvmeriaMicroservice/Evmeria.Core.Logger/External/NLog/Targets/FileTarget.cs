/*
 * Builds one NLog file target for a single log level, starting from the file logger's settings and
 * letting the level's own properties override them. The result is a daily-archived file whose
 * layout is made only of event-properties renderers, one for each configured parameter. A caller
 * later fills these properties by name on each log event.
 */
using Evmeria.Core.Configuration.Settings;
using Evmeria.Core.Extensions;
using Evmeria.Core.Logger.External.NLog.Interfaces;
using Evmeria.Core.Logger.Loggers;
using System;
using System.Collections.Generic;
using System.IO;
using NLog.Targets;

namespace Evmeria.Core.Logger.External.NLog.Targets
{
    /// <summary>
    /// Represents a File Target from NLog.
    /// </summary>
    internal class FileTarget : ITarget
    {
        private readonly global::NLog.Targets.FileTarget _target;
        private readonly string _name;

        /// <summary>
        /// Gets the <see cref="Target"/>.
        /// </summary>
        public Target Target => _target;

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name => _name;

        /// <summary>
        /// Make it public to make testing easier under Target folder!
        /// </summary>
        /// <param name="loggerBase">The file logger settings.</param>
        /// <param name="loggerLevel">The logger level settings.</param>
        public FileTarget(LoggerBase loggerBase, Evmeria.Core.Configuration.Settings.LoggerLevel loggerLevel)
        {
            // The settings are expected to be a FileLogger, because every value below is read from
            // it.
            var fileLogger = loggerBase as FileLogger;
            var customParamsPattern = string.Empty;

            var filename = fileLogger.FileName;
            // An empty or missing encoding name falls back to the platform default instead of
            // going to Encoding.GetEncoding.
            var encoding = fileLogger.Encoding.IsNullOrEmpty() ? System.Text.Encoding.Default : System.Text.Encoding.GetEncoding(fileLogger.Encoding);
            int? archiveAboveSize = (fileLogger.ArchiveAboveSize == null) ? (int?)null : (int?)(fileLogger.ArchiveAboveSize);
            int? maxArchiveFiles = (fileLogger.MaxArchiveFiles == null) ? (int?)null : (int?)(fileLogger.MaxArchiveFiles);
            var separator = fileLogger.Separator;

            // try to get the process target rule
            if (loggerLevel.LoggerProperties != null)
            {
                // A level-specific file name is joined to the logger's LogPath. The base FileName
                // is used exactly as configured.
                if (!loggerLevel.LoggerProperties.FileName.IsNullOrEmpty())
                {
                    filename = Path.Combine(fileLogger.LogPath, loggerLevel.LoggerProperties.FileName);
                }

                if (!loggerLevel.LoggerProperties.Encoding.IsNullOrEmpty())
                {
                    encoding = System.Text.Encoding.GetEncoding(loggerLevel.LoggerProperties.Encoding);
                }

                if (loggerLevel.LoggerProperties.ArchiveAboveSize != null)
                {
                    archiveAboveSize = (int?)loggerLevel.LoggerProperties.ArchiveAboveSize;
                }

                if (loggerLevel.LoggerProperties.MaxArchiveFiles != null)
                {
                    maxArchiveFiles = (int?)loggerLevel.LoggerProperties.MaxArchiveFiles;
                }

                if (!loggerLevel.LoggerProperties.ParametersSeparator.IsNullOrEmpty())
                {
                    separator = loggerLevel.LoggerProperties.ParametersSeparator;
                }
            }


            // Joining the logger name and the level's type with a hyphen gives each level its own
            // target name.
            _name = fileLogger.Name + "-" + loggerLevel.Type;

            // Files roll over daily. Each archive is numbered by its yyyyMMdd date plus a
            // sequence, so several archives on the same day do not collide.
            _target = new global::NLog.Targets.FileTarget()
            {
                Name = _name,
                FileName = filename,
                Encoding = encoding,
                ArchiveNumbering = ArchiveNumberingMode.DateAndSequence,
                ArchiveEvery = FileArchivePeriod.Day,
                ArchiveDateFormat = "yyyyMMdd"
            };

            var extension = Path.GetExtension(filename);
            var directoryName = Path.GetDirectoryName(filename);
            var fileNmae = Path.GetFileNameWithoutExtension(filename);
            // For example, "/logs/app.log" becomes "/logs/app.old.{#}.log", and NLog replaces {#}
            // with the archive number.
            _target.ArchiveFileName = Path.Combine(directoryName, fileNmae) + ".old.{#}" + extension;

            // Size-based rollover and the archive count limit are only set when configured, so
            // NLog keeps its defaults otherwise.
            if (archiveAboveSize != null)
            {
                _target.ArchiveAboveSize = (long)archiveAboveSize;
            }

            if (maxArchiveFiles != null)
            {
                _target.MaxArchiveFiles = (int)maxArchiveFiles;
            }

            // In newline mode each value is written on its own line and prefixed by its parameter
            // name. With parameters A and B the pattern is "A:
            // ${event-properties:item=A}${newline}B:
            // ${event-properties:item=B}${newline}${event-properties:item=NewlineSeparator}".
            if (separator.Equals(@"{newline}"))
            {
                var keysListFormat = new List<string>();
                fileLogger.Parameters.ForEach(k => keysListFormat.Add($"{k.Name}: " + $"${{event-properties:item={{CustomProperty}}}}".Replace("{CustomProperty}", k.Name)));
                // This trailing NewlineSeparator property lets a caller end each entry with extra
                // text, such as a blank line.
                keysListFormat.Add($"${{event-properties:item={{CustomProperty}}}}".Replace("{CustomProperty}", "NewlineSeparator") ?? "");

                // The interpolation prefixes "$" to the separator, which produces the "${newline}"
                // layout renderer instead of the literal text "{newline}".
                customParamsPattern = string.Join($@"${separator}", keysListFormat);
            }
            else
            {
                var keysListFormat = new List<string>();
                // Otherwise the values are joined by the separator as given. With separator "|"
                // this gives "${event-properties:item=A}|${event-properties:item=B}".
                fileLogger.Parameters.ForEach(k => keysListFormat.Add($"${{event-properties:item={{CustomProperty}}}}".Replace("{CustomProperty}", k.Name)));

                customParamsPattern = string.Join(separator, keysListFormat);
            }

            _target.Layout = customParamsPattern;
        }
    }
}
