/*
 * Collection query response of MarkingSpecsDTO items; it adds no members.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class MarkingSpecsCollectionResponseDTO : QueryCollectionResponse<MarkingSpecsDTO>
    {
    }
}
