/*
 * Query response whose payload is a SecurityCodeDTO.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class SecurityCodeResponseDTO : QueryResponse<SecurityCodeDTO>
    {
    }
}
