namespace TalvoDex.Core.DTO
{
    public class BannerPopUpStaticInformationDTO : BannerPopUpPromotionalBasicInformationDTO
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the number of cells it requires horizontally
        /// </summary>
        public int CellsRequiredHorizontally { get; set; }
        /// <summary>
        /// Gets or sets the number of cells it requires vertically
        /// </summary>
        public int CellsRequiredVertically { get; set; }
        #endregion Public properties
    }
}
