/*
 * Query request typed by MarkingSpecsDTO; it adds no members.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class MarkingSpecsRequestDTO : QueryRequest<MarkingSpecsDTO>
    {
    }
}
