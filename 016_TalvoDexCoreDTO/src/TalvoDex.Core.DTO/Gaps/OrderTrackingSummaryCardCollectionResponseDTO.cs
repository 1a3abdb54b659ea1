/*
 * Collection query response typed to OrderTrackingSummaryCardDTO, adding nothing.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class OrderTrackingSummaryCardCollectionResponseDTO : QueryCollectionResponse<OrderTrackingSummaryCardDTO>
    {
    }
}
