/*
 * Collection query response typed to OrderDetailSummaryCardDTO, adding nothing.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class OrderDetailSummaryCardCollectionResponseDTO : QueryCollectionResponse<OrderDetailSummaryCardDTO>
    {
    }
}
