/*
 * Declares three order summary queries for a store account: tracking, detail and last orders. Each
 * takes its own request DTO and returns a card collection wrapped in Response.
 */
using Evmeria.Core.Api;
using Evmeria.Core.Proxy.Interfaces;
using System.Threading.Tasks;
using TalvoDex.Core.DTO;
using TalvoDex.Core.Shared;

namespace TalvoDex.Core.FrontOffice.Interfaces;

public interface IStoreAccountOrderService
{
    Task<Response<OrderTrackingSummaryCardCollectionResponseDTO>> GetAllOrderTrackingSummaryAsync(OrderTrackingSummaryCardRequestDTO queryRequest);
    Task<Response<OrderDetailSummaryCardCollectionResponseDTO>> GetAllOrderDetailSummaryAsync(OrderDetailSummaryCardRequestDTO queryRequest);
    Task<Response<OrderSummaryCardCollectionResponseDTO>> GetAllLastOrderSummaryAsync(OrderSummaryCardRequestDTO queryRequest);
}
