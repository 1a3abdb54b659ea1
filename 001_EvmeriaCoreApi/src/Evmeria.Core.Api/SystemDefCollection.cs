/*
 * A list of system definitions with an indexer that finds one by id.
 */
using System.Collections.Generic;
using System.Linq;

namespace Evmeria.Core.Api
{
    public class SystemDefCollection : List<SystemDef>
    {
        public SystemDefCollection() : base() { }

        public SystemDefCollection(IEnumerable<SystemDef> collection) : base(collection) { }

        /// <summary>
        /// Returns the first definition whose Id matches, or null when none does. A later duplicate
        /// is never reached.
        /// </summary>
        public SystemDef this[System.Guid systemDefId] 
        {
            get
            {
                return this.FirstOrDefault(systemDef => systemDef.Id.Equals(systemDefId));
            }
        }
    }
}
