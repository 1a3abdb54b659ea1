using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class PlatformFunctionalityCollectionRequestDTO : QueryRequest<PlatformFunctionalityDTO>
    {
    }
}
