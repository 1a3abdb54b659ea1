/*
 * Open-invoice query request that identifies the customer by an Identification string, not by a
 * Guid.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class OpenInvoiceCustomerRequestDTO : QueryRequest<OpenInvoiceCustomerDTO>
    {
        public string Identification { get; set; }
    }
}
