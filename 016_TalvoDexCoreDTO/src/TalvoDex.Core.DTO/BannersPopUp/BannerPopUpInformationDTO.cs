namespace TalvoDex.Core.DTO
{
    public class BannerPopUpInformationDTO : BannerPopUpPromotionalBasicInformationDTO
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the value indicating if the shopping button must be displayed or not
        /// </summary>
        public bool HideShoppingButton { get; set; }
        /// <summary>
        /// Gets or sets the ordinal
        /// </summary>
        public int Ordinal { get; set; }
        #endregion Public properties
    }
}
