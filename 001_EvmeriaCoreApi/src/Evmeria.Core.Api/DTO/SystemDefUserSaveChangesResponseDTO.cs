/*
 * Response for saving a SystemDefUserDTO; it only fixes the generic argument.
 */
using Evmeria.Core.Api.DTO.Entity;

namespace Evmeria.Core.Api.DTO
{
    public class SystemDefUserSaveChangesResponseDTO : QueryResponse<SystemDefUserDTO>
    {
    }
}
