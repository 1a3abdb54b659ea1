/*
 * A list of scheduled tasks that can be created empty or copied from any sequence.
 */
using System.Collections.Generic;

namespace Evmeria.Core.Api
{
    public class ScheduledTaskCollection : List<ScheduledTask>
    {
        public ScheduledTaskCollection() : base() { }

        public ScheduledTaskCollection(IEnumerable<ScheduledTask> collection) : base(collection) { }
    }
}
