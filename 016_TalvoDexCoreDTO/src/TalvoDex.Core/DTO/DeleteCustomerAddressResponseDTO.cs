/*
 * Result of deleting a customer address: a success flag, a message and a separate user message.
 */
namespace TalvoDex.Core.DTO
{
    public class DeleteCustomerAddressResponseDTO
    {
        public bool Successful { get; set; }

        public string Message { get; set; }

        public string UserMessage { get; set; }
    }
}
