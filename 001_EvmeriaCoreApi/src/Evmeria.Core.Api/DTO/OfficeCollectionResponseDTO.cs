/*
 * Collection response of OfficeDTO items, with no members added.
 */
using Evmeria.Core.Api.DTO.Entity;

namespace Evmeria.Core.Api.DTO
{
    public class OfficeCollectionResponseDTO : QueryCollectionResponse<OfficeDTO>
    {
    }
}
