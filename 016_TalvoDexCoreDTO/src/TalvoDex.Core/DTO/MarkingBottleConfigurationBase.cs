/*
 * One marking type with its allowed positions; Positions starts as an empty list.
 */
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class MarkingBottleConfigurationBase
    {
        public MarkingTypeDTO MarkingTypeInformation { get; set; }
        public List<MarkingPositionDTO> Positions { get; set; } = new List<MarkingPositionDTO>();
    }
}
