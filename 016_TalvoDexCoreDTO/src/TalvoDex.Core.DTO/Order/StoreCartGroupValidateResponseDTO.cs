/*
 * Response whose payload type is StoreCartGroupCalculatedDTO for grouped carts.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class StoreCartGroupValidateResponseDTO : QueryResponse<StoreCartGroupCalculatedDTO>
    {
    }
}
