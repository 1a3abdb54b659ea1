/*
 * Persistable request carrying PermissionsByUserDTO, with nothing added to its base.
 */
using Evmeria.Core.Api.DTO.Entity;

namespace Evmeria.Core.Api.DTO
{
    public class PermissionsByUserSaveChangesRequestDTO : QueryPersistableRequest<PermissionsByUserDTO>
    {
    }
}
