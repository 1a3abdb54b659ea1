namespace Evmeria.Core.Logger.Loggers
{
    using Evmeria.Core.Configuration;
    using Evmeria.Core.Configuration.Settings;
    using Evmeria.Core.Logger.Entity;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Define shared properties by implement <see cref="LoggerBase"/>.
    /// </summary>
    internal abstract class LoggerBase
    {
        /// <summary>
        /// Set the specified properties into the <see cref="LoggerBase" />
        /// </summary>
        /// <param name="loggerProperties">An instace of <see cref="LoggerProperties" /> type</param>
        protected abstract void SetProperties(LoggerProperties loggerProperties);

        /// <summary>
        /// Gets a list of logger based on <see cref="LoggerLevel"/>.
        /// </summary>
        public List<LoggerLevel> Levels { get; private set; }

        /// <summary>
        /// Gets a list of logger based on <see cref="LoggerParameter"/>.
        /// </summary>
        public List<Entity.LoggerParameter> Parameters { get; private set; }

        /// <summary>
        /// Gets the errors when validate the properties.
        /// </summary>
        public List<string> Errors { get; private set; }

        /// <summary>
        /// Gets the logger type.
        /// </summary>
        public LoggerType Type { get; private set; }

        /// <summary>
        /// Gets the logger name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the logger log path.
        /// </summary>
        public string LogPath { get; private set; }

        /// <summary>
        /// Creates the logger based on the provided <see cref="Logger"/>.
        /// </summary>
        /// <param name="logger">A <see cref="Logger"/> class holds the data needed to map into the current instance.</param>
        public void CreateLogger(Configuration.Settings.Logger logger)
        {
            Errors = new List<string>();

            Name = logger.Name;

            LogPath = logger.LogPath;

            Type = (LoggerType)Enum.Parse(typeof(LoggerType), logger.Type);

            // Set values into correct propert into the specific logger.
            SetProperties(logger.LoggerProperties);

            ValidateProperties();

            SetLevels(logger.Levels);

            SetParameters(logger.Parameters);
        }

        /// <summary>
        /// Validate the properties of the logger.
        /// </summary>
        protected virtual void ValidateProperties()
        {
            if (string.IsNullOrEmpty(Name))
            {
                Errors.Add($"{nameof(LoggerBase)}: The '{nameof(Name)}' is required");
            }
        }

        /// <summary>
        /// Sets the parameters.
        /// </summary>
        /// <param name="parameters">A list of <see cref="Configuration.Settings.LoggerParameter"/>.</param>
        protected virtual void SetParameters(List<Configuration.Settings.LoggerParameter> parameters)
        {
            Parameters = new List<Entity.LoggerParameter>();

            foreach (var parameter in parameters.Where(p => p.Enabled.Value))
            {
                if (!Constants.AllowedLogParameters.Contains(parameter.Name))
                {
                    Errors.Add($"{nameof(Entity.LoggerParameter)}: '{parameter.Name}' is not supported.");
                    continue;
                }

                if (Parameters.Where(p => p.Name.Equals(parameter.Name)).FirstOrDefault() is not null)
                {
                    continue;
                }

                Parameters.Add(new Entity.LoggerParameter { Name = parameter.Name, Format = parameter.Format });
            }

            if (Parameters.Count == 0)
            {
                Errors.Add($"No found {nameof(Entity.LoggerParameter)} enabled or supported.");
            }
        }

        /// <summary>
        /// Sets the levels.
        /// </summary>
        /// <param name="levels">A list of <see cref="LoggerLevel"/>.</param>
        private void SetLevels(List<LoggerLevel> levels)
        {
            Levels = new List<LoggerLevel>();

            foreach (var level in levels.Where(l => l.Enabled.Value))
            {
                if (!Enum.IsDefined(typeof(Evmeria.Core.Logger.LoggerLevel), level.Type))
                {
                    Errors.Add($"{nameof(LoggerLevel)}: '{level.Type}' is not supported.");
                    continue;
                }

                Levels.Add(level);
            }

            if (Levels.Count == 0)
            {
                Errors.Add($"No {nameof(LoggerLevel)} enabled were found");
            }
        }
    }
}
