/*
 * Describes one logger and checks that it is complete enough to use. ValidateStructure requires a
 * Name, a Type, at least one parameter and at least one level. It then runs each parameter's and
 * level's own ValidateStructure and copies their messages into Errors, so a caller reads one flat
 * list per logger.
 */
using System;
using System.Collections.Generic;

namespace Evmeria.Core.Configuration.Settings
{
    public class Logger
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public bool? Enabled { get; set; }
        public string LogPath { get; set; }
        public LoggerProperties LoggerProperties { get; set; }
        public List<LoggerParameter> Parameters { get; set; }
        public List<LoggerLevel> Levels { get; set; }
        public List<string> Errors { get; private set; }

        public Logger()
        {
            Errors = new List<string>();
            Parameters = new List<LoggerParameter>();
            Levels = new List<LoggerLevel>();
        }

        /// <summary>
        /// Enabled is not consulted, so a disabled logger is checked like any other.
        /// </summary>
        public bool ValidateStructure()
        {
            // Reset first so messages from an earlier call do not pile up.
            Errors = new List<string>();
            if (string.IsNullOrEmpty(this.Name))
            {
                Errors.Add("Logger: The 'Name' is required");
            }
            if (string.IsNullOrEmpty(this.Type))
            {
                Errors.Add("Logger: The 'Type' is required");
            }
            // An empty list adds one message and skips the per-item checks.
            if (Parameters.Count == 0)
            {
                Errors.Add("Logger: No 'Parameters' configured");
            }
            else
            {
                foreach (var parameter in this.Parameters)
                {
                    if (!parameter.ValidateStructure())
                    {
                        Errors.AddRange(parameter.Errors);
                    }
                }
            }

            // Same rule as for Parameters: an empty list gives a single message instead of
            // per-level checks.
            if (Levels.Count == 0)
            {
                Errors.Add("Logger: No 'Levels' configured");
            }
            else
            {
                foreach (var level in Levels)
                {
                    if (!level.ValidateStructure())
                    {
                        Errors.AddRange(level.Errors);
                    }
                }
            }

            return Errors.Count == 0;
        }
    }
}
