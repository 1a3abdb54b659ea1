/*
 * Query request for neighborhood combo elements; its one added field, CityId, identifies the city
 * as a Guid.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class NeighborhoodComboElementRequestDTO : QueryRequest<NeighborhoodComboElementDTO>
    {
        public Guid CityId { get; set; }
    }
}
