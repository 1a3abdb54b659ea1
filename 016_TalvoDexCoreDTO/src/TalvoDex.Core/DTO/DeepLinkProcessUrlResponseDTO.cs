/*
 * Response that wraps a DeepLinkResponseDTO beside the fields ResponseBase already defines.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class DeepLinkProcessUrlResponseDTO : ResponseBase
    {
        public DeepLinkResponseDTO DeepLinkResponse { get; set; }
    }
}
