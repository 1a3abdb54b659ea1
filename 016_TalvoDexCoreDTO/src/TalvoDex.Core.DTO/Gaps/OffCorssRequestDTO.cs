/*
 * OffCorss query request carrying a customer id and a customer address id, both as Guids.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class OffCorssRequestDTO : QueryRequest<OffCorssDTO>
    {
        public Guid CustomerId { get; set; }
        public Guid CustomerAddressId { get; set; }
    }
}
