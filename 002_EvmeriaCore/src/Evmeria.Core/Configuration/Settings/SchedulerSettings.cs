/*
 * Root of the scheduler configuration: stand-alone schedulers and scheduler groups.
 * ValidateStructure resets Errors, rejects repeated names among the stand-alone schedulers, then
 * runs every scheduler's and group's own validation and gathers their messages. Empty collections
 * are valid.
 */
using Evmeria.Core.Shared;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evmeria.Core.Configuration.Settings
{
    public class SchedulerSettings
    {
        public SchedulerCollection Schedulers { get; set; }        
        public SchedulerGroupCollection SchedulerGroups { get; set; }        
        public StringCollection Errors { get; private set; }

        public SchedulerSettings()
        {
            this.Schedulers = new SchedulerCollection();
            this.SchedulerGroups = new SchedulerGroupCollection();            
            Errors = new StringCollection();
        }
        public bool ValidateStructure()
        {
            Errors = new StringCollection();
            // Only the stand-alone list is compared, so a name reused inside a group is not caught
            // here; for example, Schedulers A and B plus a group scheduler named A pass.
            if (Schedulers.Count != Schedulers.Select((s) => s.Name).Distinct().Count())
            {
                Errors.Add("SchedulerSettings: The Scheduler Name has to be unique");
            }
            if (Schedulers.Count > 0)
            {
                foreach (var scheduler in Schedulers) 
                {
                    if (!scheduler.ValidateStructure())
                    {
                        Errors.AddRange(scheduler.Errors);
                    }
                }             
            }
            if (SchedulerGroups.Count > 0) 
            {
                foreach (var schedulerGroup in SchedulerGroups)
                {
                    if (!schedulerGroup.ValidateStructure())
                    {
                        Errors.AddRange(schedulerGroup.Errors);
                    }
                }
            }
            return Errors.Count == 0;
        }
    }
}
