/*
 * Names QueryCollectionResponse of OrderSummaryCardDTO as its own type, adding no members.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class OrderSummaryCardCollectionResponseDTO : QueryCollectionResponse<OrderSummaryCardDTO>
    {
    }
}
