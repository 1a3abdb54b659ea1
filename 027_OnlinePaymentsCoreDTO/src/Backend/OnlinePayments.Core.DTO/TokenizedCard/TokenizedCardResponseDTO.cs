/*
 * Declares nothing of its own; it carries ResponseBase's members, such as Success.
 */
namespace OnlinePayments.Core.DTO.TokenizedCard
{
    public class TokenizedCardResponseDTO : ResponseBase
    {
    }
}
