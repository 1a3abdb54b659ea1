/*
 * Order-tracking card query request that selects one order through its OrderId Guid.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class OrderTrackingSummaryCardRequestDTO : QueryRequest<OrderTrackingSummaryCardDTO>
    {
        public Guid OrderId { get; set; }
    }
}
