/*
 * One scheduled job definition: a name, timing expressions, a Settings container and SQL command
 * settings. ValidateStructure checks only an enabled scheduler, requiring a Name and at least one
 * expression and collecting each failing expression's messages. SchedulerGroup may append its
 * group expression to Expressions before calling it.
 */
using Evmeria.Core.Shared;
using System.Collections.Generic;

namespace Evmeria.Core.Configuration.Settings
{
    public class Scheduler
    {
        public string Name { get; set; }
        public bool? Enabled { get; set; }        
        public bool EnableTracing { get; set; }
        public SchedulerExpressionCollection Expressions { get; set; }
        public Container Settings { get; set; }
        /// <summary>
        /// Neither this nor Settings is validated here.
        /// </summary>
        public SqlCommandSettings SqlCommandSettings { get; set; }
        public List<string> Errors { get; private set; }
        
        public Scheduler()
        {
            Expressions = new SchedulerExpressionCollection();
            Errors = new List<string>();
        }

        public bool ValidateStructure()
        {
            Errors = new List<string>();
            // A null or false Enabled leaves Errors empty and returns true, so disabled entries
            // may be incomplete.
            if (Enabled != null && Enabled.Value)
            {
                if (string.IsNullOrEmpty(this.Name))
                {
                    Errors.Add("Scheduler: The 'Name' is required");
                }
                if (Expressions.Count == 0)
                {
                    Errors.Add("Scheduler: No 'Expressions' configured");
                }
                else
                {
                    foreach (var expression in Expressions)
                    {
                        if (!expression.ValidateStructure())
                        {
                            Errors.AddRange(expression.Errors);
                        }
                    }
                }
            }
            return Errors.Count == 0;
        }
    }
}
