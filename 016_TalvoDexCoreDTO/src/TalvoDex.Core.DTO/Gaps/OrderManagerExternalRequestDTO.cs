/*
 * External-order query request by a customer identification string and ShowIn text, with start and
 * end dates that stay null when unset.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class OrderManagerExternalRequestDTO : QueryRequest<OrderManagerExternalDTO>
    {
        public string CustomerIdentification { get; set; }
        public string ShowIn { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
