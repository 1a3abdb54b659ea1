/*
 * Adds no members and carries only ResponseBase's fields.
 */
namespace OnlinePayments.Core.DTO.CreditCard
{
    public class CreditCardValidationResponseDTO : ResponseBase
    {
    }
}
