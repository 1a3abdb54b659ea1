/*
 * Response whose payload type is StoreOrderSummaryDTO.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class StoreOrderSummaryResponseDTO : QueryResponse<StoreOrderSummaryDTO>
    {
    }
}
