/*
 * Response for saving a PermissionDTO; it only fixes the generic argument.
 */
using Evmeria.Core.Api.DTO.Entity;

namespace Evmeria.Core.Api.DTO
{
    public class PermissionSaveChangesResponseDTO : QueryResponse<PermissionDTO>
    {
    }
}
