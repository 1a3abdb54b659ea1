namespace TalvoDex.Core.DTO
{

    /// <summary>
    /// Road type selection item DTO
    /// </summary>
    public class RoadTypeSelectionItemDTO : SelectionItemDTO
    {
        #region Properties

        /// <summary>
        /// Requires Nomenclature
        /// </summary>
        public bool RequiresNomenclature { get; set; }

        #endregion

    }

}
