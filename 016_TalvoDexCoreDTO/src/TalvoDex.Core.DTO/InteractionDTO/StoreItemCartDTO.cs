/*
 * Extends a cart line with its markings and components, both starting as empty lists.
 */
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class StoreItemCartDTO : StoreItemCartBaseDTO
    {
        public List<StoreCartMarkingDTO> Markings { get; set; } = new List<StoreCartMarkingDTO>();

        /// <summary>
        /// Typed as StoreItemCartBaseDTO, so components cannot nest further or carry markings.
        /// </summary>
        public List<StoreItemCartBaseDTO> Components { get; set; } = new List<StoreItemCartBaseDTO>();
    }
}
