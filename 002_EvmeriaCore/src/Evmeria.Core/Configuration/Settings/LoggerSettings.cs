/*
 * Top of the logging configuration: a shared LogPath and the list of loggers. ValidateStructure
 * resets Errors, requires LogPath and at least one logger, and gathers every failing logger's
 * messages into one list; those messages already include the messages of its parameters and
 * levels.
 */
using System.Collections.Generic;

namespace Evmeria.Core.Configuration.Settings
{
    public class LoggerSettings
    {
        public string LogPath { get; set; }
        public List<Logger> Loggers { get; set; }
        public List<string> Errors { get; private set; }

        public LoggerSettings()
        {
            Errors = new List<string>();
            Loggers = new List<Logger>();
        }

        public bool ValidateStructure()
        {
            Errors = new List<string>();
            if (string.IsNullOrEmpty(this.LogPath))
            {
                Errors.Add("LoggerSettings: The 'LogPath' is required");
            }
            // Logger names are not checked for uniqueness here.
            if (this.Loggers.Count == 0)
            {
                Errors.Add("LoggerSettings: No 'Loggers' configured");
            }
            else
            {
                foreach (var logger in this.Loggers)
                {
                    if (!logger.ValidateStructure())
                    {
                        Errors.AddRange(logger.Errors);
                    }
                }
            }

            return Errors.Count == 0;
        }
    }
}
