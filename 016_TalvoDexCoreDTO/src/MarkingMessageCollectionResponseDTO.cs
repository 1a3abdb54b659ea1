/*
 * Collection response for MarkingMessageDTO items; it uses the inherited QueryCollectionResponse
 * shape and adds no fields.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class MarkingMessageCollectionResponseDTO : QueryCollectionResponse<MarkingMessageDTO>
    {
       
    }
}
