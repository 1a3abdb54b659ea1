/*
 * List of Scheduler; SchedulerSettings and SchedulerGroup check its names for duplicates.
 */
using System.Collections.Generic;

namespace Evmeria.Core.Configuration.Settings
{
    public class SchedulerCollection : List<Scheduler>
    {
        public SchedulerCollection() { }
    }
}
