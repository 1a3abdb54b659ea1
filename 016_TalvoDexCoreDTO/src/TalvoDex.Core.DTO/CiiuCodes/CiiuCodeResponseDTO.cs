using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class CiiuCodeResponseDTO : ResponseBaseDTO
    {
        /// <summary>
        /// Gets or sets the CiiuCode collection
        /// </summary>
        public List<CiiuCodeDTO> CiiuCodeCollection { get; set; }
    }
}
