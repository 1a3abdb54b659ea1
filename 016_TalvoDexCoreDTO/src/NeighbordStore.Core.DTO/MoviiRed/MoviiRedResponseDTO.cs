/*
 * MoviiRed response that extends ResponseBase with a single Url string.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO.MoviiRed
{
    public class MoviiRedResponseDTO : ResponseBase
    {
        public string Url { get; set; }
    }
}
