/*
 * One logging level entry whose only requirement is a non-empty Type. ValidateStructure resets
 * Errors on each call, and Logger copies the messages when it fails.
 */
using System;
using System.Collections.Generic;

namespace Evmeria.Core.Configuration.Settings
{
    public class LoggerLevel
    {
        public string Type { get; set; }
        public bool? Enabled { get; set; }
        public LoggerProperties LoggerProperties { get; set; }
        public List<string> Errors { get; private set; }

        public LoggerLevel()
        {
            Errors = new List<string>();
        }

        public bool ValidateStructure()
        {
            Errors = new List<string>();
            if (string.IsNullOrEmpty(this.Type))
            {
                Errors.Add("LoggerLevel: The 'Type' is required");
            }
            return Errors.Count == 0;
        }

      
    }
}
