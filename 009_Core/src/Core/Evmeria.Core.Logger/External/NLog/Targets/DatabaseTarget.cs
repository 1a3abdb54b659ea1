/*
 * Wraps an NLog database target for one logger at one level. The constructor reads a
 * DatabaseLogger's settings and lets the level's own properties override the connection string and
 * table name. It then fills the command text with the table name and a date column type, and maps
 * each configured parameter to an NLog event-property layout. NLogService requests one per logger
 * and enabled level and registers Target under Name.
 */
namespace Evmeria.Core.Logger.External.NLog.Targets
{
    using Evmeria.Core.Configuration;
    using Evmeria.Core.Configuration.Enumerations;
    using Evmeria.Core.Configuration.Settings;
    using Evmeria.Core.Extensions;
    using Evmeria.Core.Logger.External.NLog.Interfaces;
    using Evmeria.Core.Logger.Loggers;
    using global::NLog.Layouts;
    using global::NLog.Targets;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Used to manage logs in a target database.
    /// </summary>
    internal class DatabaseTarget : ITarget
    {
        private readonly global::NLog.Targets.DatabaseTarget _target;
        private readonly string _name;

        /// <inheritdoc />
        public Target Target
        {
            get
            {
                return _target;
            }
        }

        /// <inheritdoc />
        public string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Initialize an instance of <see cref="DatabaseTarget"/>
        /// </summary>
        public DatabaseTarget(LoggerBase loggerBase, LoggerLevel loggerLevel)
        {
            var loggerProperties = loggerBase as DatabaseLogger;

            var connectionStringValue = loggerProperties.ConnectionString;

            // Only null falls back to LogTrace; an empty table name is kept unless the level
            // supplies one.
            var tableName = loggerProperties.TableName ?? Constants.DefaultTableName;

            // A level override applies only when it is non-empty, so a level can change the
            // connection string, the table name, both or neither.
            if (loggerLevel.LoggerProperties != null)
            {
                if (!loggerLevel.LoggerProperties.ConnectionString.IsNullOrEmpty())
                {
                    connectionStringValue = loggerLevel.LoggerProperties.ConnectionString;
                }

                if (!loggerLevel.LoggerProperties.TableName.IsNullOrEmpty())
                {
                    tableName = loggerLevel.LoggerProperties.TableName;
                }
            }

            var connectionString = new ConnectionString { Value = connectionStringValue };

            var commandText = loggerProperties.CommandText;

            // CommandText is a format string: {0} gets the table name and {1} gets timestamp on
            // SQL Server or datetime otherwise, so the default table on SQL Server yields LogTrace
            // and timestamp.
            var typeParam = connectionString.Type.Equals(ConnectionStringType.SqlServer) ? "timestamp" : "datetime";

            var dbProvider = connectionString.Type.GetCustomAttribute<DescriptionAttribute>(true).Description;

            // Unique per logger and level: logger Main at level Error gives Main-Error.
            _name = $"{loggerProperties.Name}-{loggerLevel.Type}";

            _target = new global::NLog.Targets.DatabaseTarget
            {
                Name = _name,
                ConnectionString = connectionStringValue,
                CommandText = string.Format(commandText, tableName, typeParam)
            };

            // Set only when the connection type's Description is non-blank; otherwise NLog keeps
            // its default provider.
            if (dbProvider.IsNotNullOrWhiteSpace())
            {
                _target.DBProvider = dbProvider;
            }

            List<string> skipParam = new List<string>() { Constants.DateParam };

            // Add parameters to the target
            loggerProperties.Parameters.Where(p => !skipParam.Contains(p.Name)).ToList().ForEach(k =>
            {
                // Each configured parameter except Date reads its value from the event property of
                // the same name.
                _target.Parameters.Add(new DatabaseParameterInfo(k.Name, new SimpleLayout(Constants.CustomPropertyLayoutFormat.Replace(Constants.CustomPropertyFormat, k.Name))));
            });

            // Date is always added, last, and takes NLog's own event time rather than a property,
            // whether or not it was configured.
            _target.Parameters.Add(new DatabaseParameterInfo(Constants.DateParam, new SimpleLayout(Constants.DateLayoutFormat)));
        }
    }
}
