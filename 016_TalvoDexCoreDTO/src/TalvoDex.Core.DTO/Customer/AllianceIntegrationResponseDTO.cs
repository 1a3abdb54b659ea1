using System.Collections.Generic;
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class AllianceIntegrationResponseDTO : ResponseBase
    {
        /// <summary>
        /// Gets or sets the alliance url well-formed
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// Gets or sets the response collection
        /// </summary>
        public List<string> ResponseUrlCollection { get; set; } = new();
    }
}
