/*
 * Persistable request for a payment header. With the inherited payload it carries the host URL,
 * the success and failure URLs, the full customer and a positive balance amount.
 */
using Evmeria.Core.Api;
using TalvoDex.Core.DTO.Entity;

namespace TalvoDex.Core.DTO
{
    public class CustomerInvoicePaymentHeaderSaveChangesRequestDTO : QueryPersistableRequest<CustomerInvoicePaymentHeaderDTO>
    {
        #region Property
        public string HostURL { get; set; }

        public string SuccessUrl { get; set; }

        public string FailureUrl { get; set; }

        public CustomerDTO Customer { get; set; }

        public decimal PositiveBalance { get; set; }
        #endregion
    }
}
