/*
 * Query response whose result is a UIStoreCartDTO, returned for cart replication.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class ReplicateStoreCartResponseDTO : QueryResponse<UIStoreCartDTO>
    {
    }
}
