/*
 * Query request carrying the raw URL to be processed as a deep link.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class DeepLinkProcessUrlRequestDTO : QueryRequest<DeepLinkProcessUrlDTO>
    {
        public string Url { get; set; }
    }
}
