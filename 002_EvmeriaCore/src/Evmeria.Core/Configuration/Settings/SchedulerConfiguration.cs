/*
 * Internal wrapper around SchedulerSettings. Its validation resets Errors, treats a missing
 * SchedulerSettings as valid and otherwise copies that object's messages.
 */
using Evmeria.Core.Shared;
using System.Collections.Generic;

namespace Evmeria.Core.Configuration.Settings
{
    internal class SchedulerConfiguration
    {
        public SchedulerSettings SchedulerSettings { get; set; }      
        public List<string> Errors { get; private set; }

        public SchedulerConfiguration()
        {
            Errors = new List<string>();            
        }

        public bool ValidateStructure()
        {
            Errors = new List<string>();
            if (SchedulerSettings != null)
            {
                if (!SchedulerSettings.ValidateStructure())
                {
                    // The StringCollection messages are copied into this List<string>.
                    Errors.AddRange(SchedulerSettings.Errors);
                }
            }
            return Errors.Count == 0;
        }
    }
}
