/*
 * List of SchedulerExpression; the second constructor copies an existing collection, and
 * SchedulerGroup appends to it during validation.
 */
using System.Collections.Generic;

namespace Evmeria.Core.Configuration.Settings
{
    public class SchedulerExpressionCollection : List<SchedulerExpression>
    {
        public SchedulerExpressionCollection() { }

        public SchedulerExpressionCollection(ICollection<SchedulerExpression> collection) : base(collection) { }
    }
}
