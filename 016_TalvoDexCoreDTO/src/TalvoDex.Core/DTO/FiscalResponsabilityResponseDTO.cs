/*
 * Response listing fiscal responsibilities. The list has no initialiser, so it is null until set.
 */
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class FiscalResponsabilityResponseDTO:ResponseBaseDTO
    {
        #region
        public List<FiscalResponsabilityDTO> FiscalResponsabilityCollection { get; set; }
        #endregion
    }
}
