/*
 * Groups a list of marking specification records under one display title.
 */
using Evmeria.Core.Mvvm;
using TalvoDex.Core.DTO;

namespace TalvoDex.Mobile.Shared.Models
{
    public class MarkingSpecsType
    {
        #region Properties

        public string Title { get; set; }
        public List<MarkingSpecsDTO> MarkingSpecs { get; set; }
        #endregion
    }
}
