using Evmeria.Core.Api;
using TalvoDex.Core.DTO;
using TalvoDex.Core.DTO.Settings;

namespace TalvoDex.Core.DTO
{
    public class StoreCartCalculatedResponseDTO : QueryResponse<StoreCartCalculatedDTO>
    {
    }
}
