/*
 * Response for the customer information update; it adds nothing to ResponseBaseDTO.
 */
namespace TalvoDex.Core.DTO
{
    public class UpdateCustInformationResponseDTO : ResponseBaseDTO
    {
    }
}
