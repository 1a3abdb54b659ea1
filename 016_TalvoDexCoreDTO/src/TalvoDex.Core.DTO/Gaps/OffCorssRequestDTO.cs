using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class OffCorssRequestDTO : QueryRequest<OffCorssDTO>
    {
    }
}
