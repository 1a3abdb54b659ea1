/*
 * Account reminder response that adds nothing to ResponseBaseDTO.
 */
namespace TalvoDex.Core.DTO
{
    public class RememberUserAccountResponseDTO : ResponseBaseDTO 
    {
    }
}
