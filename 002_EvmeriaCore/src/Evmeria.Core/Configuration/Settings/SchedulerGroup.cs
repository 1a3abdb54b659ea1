/*
 * Shares one expression among several schedulers. ValidateStructure checks the group's Name, its
 * Expression and its scheduler names. It then appends the group Expression to each scheduler's
 * Expressions before validating that scheduler, so validation also hands the group expression out
 * to the members.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evmeria.Core.Configuration.Settings
{
    public class SchedulerGroup
    {
        public string Name { get; set; }
        public SchedulerExpression Expression { get; set; }
        public SchedulerCollection Schedulers { get; set; }

        public List<string> Errors { get; private set; }
        
        public SchedulerGroup()  {
            Schedulers = new SchedulerCollection();
            Errors = new List<string>();
        }

        public bool ValidateStructure()
        {
            Errors = new List<string>();
            if (string.IsNullOrEmpty(this.Name))
            {
                Errors.Add("SchedulerGroup: The 'Name' is required");
            }
            if (Expression == null)
            {
                Errors.Add("SchedulerGroup: The 'Expression' is required");
            }
            else
            {
                if (!Expression.ValidateStructure())
                {
                    Errors.AddRange(Expression.Errors);
                }
            }
            // Distinct treats null names as equal, so two unnamed schedulers also trigger this
            // message. An empty list passes this check and is caught below.
            if (Schedulers.Count != Schedulers.Select((s) => s.Name).Distinct().Count())
            {
                Errors.Add("SchedulerGroup: The Scheduler Name has to be unique");
            }
            if (Schedulers.Count == 0)
            {
                Errors.Add("SchedulerGroup: No 'Schedulers' configured");
            }
            else
            {
                foreach (var scheduler in Schedulers)
                {
                    if (Expression != null)
                    {
                        // Appended before the scheduler's own check, so a scheduler with no
                        // expressions of its own still passes. Each call appends the same instance
                        // again, and an invalid group expression is also reported through every
                        // enabled scheduler.
                        scheduler.Expressions.Add(Expression);
                    }
                    if (!scheduler.ValidateStructure())
                    {
                        Errors.AddRange(scheduler.Errors);
                    }
                }                
            }
            return Errors.Count == 0;
        }
    }
}
