/*
 * One timing expression held as a string. ValidateStructure resets Errors and only requires the
 * value to be non-empty, without parsing its syntax.
 */
using System.Collections.Generic;

namespace Evmeria.Core.Configuration.Settings
{
    public class SchedulerExpression
    {
        public string Value { get; set; }

        public List<string> Errors { get; private set; }

        public SchedulerExpression()
        {
            Errors = new List<string>();
        }

        public bool ValidateStructure()
        {
            Errors = new List<string>();
            if (string.IsNullOrEmpty(this.Value))
            {
                Errors.Add("SchedulerExpression: The 'Value' is required");
            }
            return Errors.Count == 0;
        }
    }
}
