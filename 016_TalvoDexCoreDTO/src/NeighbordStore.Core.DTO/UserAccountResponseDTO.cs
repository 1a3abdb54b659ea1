/*
 * Response for the user account request; it adds nothing to ResponseBaseDTO.
 */
namespace TalvoDex.Core.DTO
{
    public class UserAccountResponseDTO: ResponseBaseDTO
    {
    }
}
