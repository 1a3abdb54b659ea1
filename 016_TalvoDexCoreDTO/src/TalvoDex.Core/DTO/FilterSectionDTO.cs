/*
 * A named filter section whose Items list starts empty. Each item can carry child sections in
 * turn.
 */
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class FilterSectionDTO
    {
        #region Propiedades

        public string Name { get; set; }
        public List<FilterItemDTO> Items { get; set; } = new List<FilterItemDTO>();

        #endregion Propiedades
    }
}
