/*
 * Named list of system-definition and role id pairs; the second constructor copies the given
 * sequence into the new list.
 */
using System.Collections.Generic;

namespace Evmeria.Core.Api.DTO
{
    public class SystemDefRoleCollectionDTO : List<SystemDefRoleDTO>
    {
        public SystemDefRoleCollectionDTO() : base() { }
        public SystemDefRoleCollectionDTO(IEnumerable<SystemDefRoleDTO> collection) : base(collection) { }
    }
}
