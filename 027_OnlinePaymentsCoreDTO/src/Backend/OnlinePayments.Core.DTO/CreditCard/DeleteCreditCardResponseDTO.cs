/*
 * Extends ResponseBase with three error strings: type, help and description.
 */
namespace OnlinePayments.Core.DTO.CreditCard
{
    public class DeleteCreditCardResponseDTO : ResponseBase
    {
        public string ErrorType { get; set; }

        public string ErrorHelp { get; set; }

        public string ErrorDescription { get; set; }
    }
}
