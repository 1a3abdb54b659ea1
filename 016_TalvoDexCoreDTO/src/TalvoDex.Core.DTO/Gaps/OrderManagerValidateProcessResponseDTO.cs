/*
 * Validate-process query response typed to OrderManagerValidateProcessDTO, adding no members.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class OrderManagerValidateProcessResponseDTO : QueryResponse<OrderManagerValidateProcessDTO>
    {
    }
}
