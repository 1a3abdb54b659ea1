/*
 * Process-command query response typed to OrderManagerProcessCommandDTO, adding no members.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class OrderManagerProcessCommandResponseDTO : QueryResponse<OrderManagerProcessCommandDTO>
    {
    }
}
