/*
 * Save-changes response typed to MessageDTO, with no members of its own.
 */
using Evmeria.Core.Api.DTO.Entity;

namespace Evmeria.Core.Api.DTO
{
    public class MessageSaveChangesResponseDTO : QueryResponse<MessageDTO>
    {
    }
}
