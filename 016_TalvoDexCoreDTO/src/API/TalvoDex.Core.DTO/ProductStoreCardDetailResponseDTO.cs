/*
 * Wraps a ProductStoreCardDetailDTO as the result of a query response.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class ProductStoreCardDetailResponseDTO : QueryResponse<ProductStoreCardDetailDTO>
    {
    }
}
