using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class PlatformOptionCardRequestDTO : QueryRequest<PlatformOptionCardDTO>
    {
    }
}
