/*
 * OffCorss query response whose single added value is a Url string.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class OffCorssResponseDTO : QueryResponse<OffCorssDTO>
    {
        public string Url { get; set; }
    }
}
