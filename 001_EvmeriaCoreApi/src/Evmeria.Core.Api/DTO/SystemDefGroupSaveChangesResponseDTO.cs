/*
 * Response for saving a SystemDefGroupDTO; it only names the generic type.
 */
using Evmeria.Core.Api.DTO.Entity;

namespace Evmeria.Core.Api.DTO
{
    public class SystemDefGroupSaveChangesResponseDTO : QueryResponse<SystemDefGroupDTO>
    {
    }
}
