/*
 * Query request typed to MarkingSpecsTypeDTO; it adds no fields of its own.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class MarkingSpecsTypeRequestDTO : QueryRequest<MarkingSpecsTypeDTO>
    {
    }
}
