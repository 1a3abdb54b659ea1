using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class OrderManagerExternalRequestDTO : QueryRequest<OrderManagerExternalDTO>
    {
    }
}
