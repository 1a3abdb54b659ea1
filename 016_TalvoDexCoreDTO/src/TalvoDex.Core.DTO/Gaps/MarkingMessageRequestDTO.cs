/*
 * Query request typed by MarkingMessageDTO; it adds no members.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class MarkingMessageRequestDTO : QueryRequest<MarkingMessageDTO>
    {
    }
}
