/*
 * External-order response carrying nullable start and end dates and an ExternalOrders list that
 * starts empty.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class OrderManagerExternalResponseDTO : QueryResponse<OrderManagerExternalDTO>
    {
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public List<ExternalOrderDTO> ExternalOrders { get; set; } = new();
    }
}
