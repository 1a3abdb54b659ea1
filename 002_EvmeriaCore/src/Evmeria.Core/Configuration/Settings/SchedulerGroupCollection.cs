/*
 * List of SchedulerGroup, each validated by SchedulerSettings.ValidateStructure.
 */
using System.Collections.Generic;

namespace Evmeria.Core.Configuration.Settings
{
    public class SchedulerGroupCollection : List<SchedulerGroup>
    {
        public SchedulerGroupCollection() { }
    }
}
