/*
 * Response whose payload type is StoreCartDynamicKitInformationDTO, the kit details for display.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class StoreCartDynamicKitInformationResponseDTO : QueryResponse<StoreCartDynamicKitInformationDTO>
    {
        public StoreCartDynamicKitInformationResponseDTO() { }
    }
}
