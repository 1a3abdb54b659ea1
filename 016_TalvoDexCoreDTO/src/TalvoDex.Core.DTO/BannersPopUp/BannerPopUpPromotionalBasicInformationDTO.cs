using System;
using TalvoDex.Core.Shared.Enums;
namespace TalvoDex.Core.DTO
{
    public class BannerPopUpPromotionalBasicInformationDTO
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the id for the banner
        /// </summary>
        public Guid BannerPopUpId { get; set; }
        /// <summary>
        /// Gets or sets the image name
        /// </summary>
        public String ImageName { get; set; }
        /// <summary>
        /// Gets or sets the image full path
        /// </summary>
        public String ImageFullPath { get; set; }
        /// <summary>
        /// Gets or sets the image full web path
        /// </summary>
        public String ImageFullPathWeb { get; set; }
        /// <summary>
        /// Gets or sets the image description
        /// </summary>
        public String Description { get; set; }
        /// <summary>
        /// Gets or sets the navigation type
        /// </summary>
        public BannersPopUpNavigationTypeEnum BannersPopUpNavigationType { get; set; }
        /// <summary>
        /// Gets or sets the navigational information
        /// </summary>
        public BannerNavigationInformation NavigationInformation { get; set; }
        /// <summary>
        /// Gets or sets the color for the button
        /// </summary>
        public String ButtonColor { get; set; }
        /// <summary>
        /// Gets or sets the color for the button text
        /// </summary>
        public String ButtonTextColor { get; set; }

        /// <summary>
        /// Gets or sets the color for the price
        /// </summary>
        public String PriceColor { get; set; }
        /// <summary>
        /// Gets or sets the panel color behind the card
        /// </summary>
        public String BackgroundColor { get; set; }

        #endregion Public properties
    }
}
