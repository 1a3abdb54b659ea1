using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class OrderTrackingSummaryCardRequestDTO : QueryRequest<OrderTrackingSummaryCardDTO>
    {
    }
}
