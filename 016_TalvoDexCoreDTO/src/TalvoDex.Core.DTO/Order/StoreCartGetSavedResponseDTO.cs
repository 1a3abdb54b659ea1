/*
 * Response whose payload type is UIStoreCartDTO, returning a saved cart.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class StoreCartGetSavedResponseDTO : QueryResponse<UIStoreCartDTO>
    {
        public StoreCartGetSavedResponseDTO() { }
    }
}
