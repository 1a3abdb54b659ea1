/*
 * Collection query response of MarkingSpecsTypeDTO items; it adds no members.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class MarkingSpecsTypeCollectionResponseDTO : QueryCollectionResponse<MarkingSpecsTypeDTO>
    {
    }
}
