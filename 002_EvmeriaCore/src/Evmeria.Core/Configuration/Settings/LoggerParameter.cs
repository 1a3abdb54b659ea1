/*
 * One named logger parameter. ValidateStructure resets Errors and requires only a non-empty Name,
 * ignoring Enabled and Format; Logger copies its messages when it fails.
 */
using System.Collections.Generic;

namespace Evmeria.Core.Configuration.Settings
{
    public class LoggerParameter
    {
        public string Name { get; set; }
        public bool? Enabled { get; set; }
        public string Format { get; set; }
        public List<string> Errors { get; private set; }

        public LoggerParameter()
        {
            Errors = new List<string>();
        }

        public bool ValidateStructure()
        {
            Errors = new List<string>();
            if (string.IsNullOrEmpty(this.Name))
            {
                Errors.Add("LoggerParameter: The 'Name' is required");
            }
            return Errors.Count == 0;
        }
    }
}
