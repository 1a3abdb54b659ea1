/*
 * Extends a priced line with its priced markings and priced components. Both lists start empty
 * rather than null.
 */
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class StoreItemCartCalculatedDTO : StoreItemCartCalculatedBaseDTO
    {
        public List<StoreCartMarkingCalculatedDTO> MarkingsInformation { get; set; } = new List<StoreCartMarkingCalculatedDTO>();

        /// <summary>
        /// Typed as the base class, so a component holds no markings or components of its own and
        /// nesting stops at one level.
        /// </summary>
        public List<StoreItemCartCalculatedBaseDTO> Components { get; set; } = new List<StoreItemCartCalculatedBaseDTO>();
    }
}
