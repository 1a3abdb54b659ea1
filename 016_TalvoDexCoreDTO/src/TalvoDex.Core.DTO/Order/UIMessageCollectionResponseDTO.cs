/*
 * Returns a list of UIMessageDTO entries, starting empty.
 */
using Evmeria.Core.Api;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class UIMessageCollectionResponseDTO : ResponseBase
    {
        public List<UIMessageDTO> UIMessages { get; set; } = new List<UIMessageDTO>();
    }
}
