/*
 * Query response typed on UserSecurityValidationDTO; it declares no members of its own.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class UserAnswerValidationResponseDTO: QueryResponse<UserSecurityValidationDTO>
    {
    }
}
