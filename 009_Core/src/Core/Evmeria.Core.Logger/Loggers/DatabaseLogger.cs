namespace Evmeria.Core.Logger.Loggers
{
    using Evmeria.Core.Configuration.Settings;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Defines the work to do with the created database logger.
    /// </summary>
    internal class DatabaseLogger : LoggerBase
    {
        /// <summary>
        /// Gets the connection string.
        /// </summary>
        public string ConnectionString { get; private set; }

        /// <summary>
        /// Gets the database instruction to save the log registers.
        /// </summary>
        public string CommandText { get; private set; }

        /// <summary>
        /// Gets the table name.
        /// </summary>
        public string TableName { get; private set; }

        /// <inheritdoc />
        protected override void SetProperties(LoggerProperties loggerProperties)
        {
            ConnectionString = loggerProperties.ConnectionString;

            TableName = loggerProperties.TableName;

            CommandText = loggerProperties.CommandText;
        }

        /// <inheritdoc />
        protected override void SetParameters(List<LoggerParameter> parameters)
        {
            base.SetParameters(parameters);

            if (Parameters.Count != Constants.AllowedLogParameters.Count)
            {
                Errors.Add($"{nameof(DatabaseLogger)}: {nameof(LoggerParameter)}: All parameters must be enabled. Total parameters: {Constants.AllowedLogParameters.Count}");
            }
        }

        /// <inheritdoc />
        protected override void ValidateProperties()
        {
            base.ValidateProperties();

            if (string.IsNullOrEmpty(ConnectionString))
            {
                Errors.Add($"{nameof(DatabaseLogger)}: The '{nameof(ConnectionString)}' is required");
            }

            if (string.IsNullOrEmpty(CommandText))
            {
                Errors.Add($"{nameof(DatabaseLogger)}: The '{nameof(CommandText)}' is required");
            }
        }
    }
}
