/*
 * Pairs a tribute code with its name and lists tributes in a response.
 */
using System.Collections.Generic;


namespace TalvoDex.Core.DTO
{
    public class TributeDTO
    {
        public string Code { get; set; }

        public string Name { get; set; }
    }

    public class TributeResponseDTO : ResponseBaseDTO
    {
        /// <summary>
        /// No initializer, so the list is null until the producer sets it.
        /// </summary>
        public List<TributeDTO> TributeCollection { get; set; }
    }
}
