using System.Collections.Generic;
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class BannerPopUpSpecificPopUpResponseDTO : QueryResponse<BannerPopUpSpecificPopUpDTO>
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
        /// Gets or sets the list popup
        /// </summary>
        public List<BannerPopUpInformationDTO> PopUpCollection { get; set; } = new();
        #endregion Public properties


    }
}
