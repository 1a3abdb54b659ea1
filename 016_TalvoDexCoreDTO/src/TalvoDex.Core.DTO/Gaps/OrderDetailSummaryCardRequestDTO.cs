/*
 * Order-detail card query request that selects one order through its OrderId Guid.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class OrderDetailSummaryCardRequestDTO : QueryRequest<OrderDetailSummaryCardDTO>
    {
        public Guid OrderId { get; set; }
    }
}
