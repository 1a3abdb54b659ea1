/*
 * Collection response of SystemDefUserDTO items, with no members added.
 */
using Evmeria.Core.Api.DTO.Entity;

namespace Evmeria.Core.Api.DTO
{
    public class SystemDefUserCollectionResponseDTO : QueryCollectionResponse<SystemDefUserDTO>
    {
    }
}
