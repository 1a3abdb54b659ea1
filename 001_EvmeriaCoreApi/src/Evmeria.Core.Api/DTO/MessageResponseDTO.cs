/*
 * Response type for a single MessageDTO that adds nothing to QueryResponse.
 */
using Evmeria.Core.Api.DTO.Entity;

namespace Evmeria.Core.Api.DTO
{
    public class MessageResponseDTO : QueryResponse<MessageDTO>
    {
    }
}
