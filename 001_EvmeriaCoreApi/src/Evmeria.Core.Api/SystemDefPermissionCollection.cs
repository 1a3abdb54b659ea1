/*
 * A list of permission entries that can be created empty or copied from any sequence of entries.
 */
using System.Collections.Generic;

namespace Evmeria.Core.Api
{
    public class SystemDefPermissionCollection : List<SystemDefPermission>
    {
        public SystemDefPermissionCollection() : base() { }

        public SystemDefPermissionCollection(IEnumerable<SystemDefPermission> collection) : base(collection) { }
    }
}
