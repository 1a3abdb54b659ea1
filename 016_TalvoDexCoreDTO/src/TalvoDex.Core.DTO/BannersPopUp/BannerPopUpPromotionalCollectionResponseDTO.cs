using System.Collections.Generic;
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class BannerPopUpPromotionalCollectionResponseDTO : ResponseBase
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the image base web url identifier
        /// </summary>
        public string ImageBaseWebUrl { get; set; }
        /// <summary>
        /// Gets or sets the image base mobile url identifier
        /// </summary>
        public string ImageBaseMobileUrl { get; set; }
        /// <summary>
        /// Gets or sets the carousel banner collection
        /// </summary>
        public List<BannerPopUpInformationDTO> CarouselBannerCollection { get; set; } = new();
        /// <summary>
        /// Gets or sets the static banner collection
        /// </summary>
        public List<BannerPopUpStaticInformationDTO> StaticBannerCollection { get; set; } = new();
        #endregion Public properties
    }
}
