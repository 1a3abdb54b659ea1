using Evmeria.Core.Api.DTO.Entity;
using Evmeria.Core.Shared.Metadata;

namespace Evmeria.Core.Api.DTO
{
    public class UserSaveChangesRequestDTO : QueryPersistableRequest<UserDTO>
    {
        public SystemDefRoleCollectionDTO SystemDefRoles { get; set; } = new SystemDefRoleCollectionDTO();
    }
}
