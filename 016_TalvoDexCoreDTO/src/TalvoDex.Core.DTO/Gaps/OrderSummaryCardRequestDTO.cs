/*
 * Order-summary card query request whose single added field is the ShowIn string.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class OrderSummaryCardRequestDTO : QueryRequest<OrderSummaryCardDTO>
    {
        public string ShowIn { get; set; }
    }
}
