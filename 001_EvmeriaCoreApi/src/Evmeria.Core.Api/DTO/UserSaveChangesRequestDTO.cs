/*
 * User save request that also carries system-definition and role pairs, which start as an empty
 * list.
 */
using Evmeria.Core.Api.DTO.Entity;

namespace Evmeria.Core.Api.DTO
{
    public class UserSaveChangesRequestDTO : QueryPersistableRequest<UserDTO>
    {
        public SystemDefRoleCollectionDTO SystemDefRoles { get; set; } = new SystemDefRoleCollectionDTO();
    }
}
