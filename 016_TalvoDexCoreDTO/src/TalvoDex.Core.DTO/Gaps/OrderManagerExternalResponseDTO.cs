using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class OrderManagerExternalResponseDTO : QueryResponse<OrderManagerExternalDTO>
    {
    }
}
