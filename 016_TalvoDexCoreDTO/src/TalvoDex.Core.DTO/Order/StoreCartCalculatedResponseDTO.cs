/*
 * Response whose payload type is StoreCartCalculatedDTO, the priced result of a cart; it adds no
 * members.
 */
using Evmeria.Core.Api;
using TalvoDex.Core.DTO;

namespace TalvoDex.Core.DTO
{
    public class StoreCartCalculatedResponseDTO : QueryResponse<StoreCartCalculatedDTO>
    {
    }
}
