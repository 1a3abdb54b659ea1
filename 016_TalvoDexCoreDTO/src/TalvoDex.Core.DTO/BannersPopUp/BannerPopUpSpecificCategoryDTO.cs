using System;

namespace TalvoDex.Core.DTO
{

    public class BannerPopUpSpecificCategoryDTO
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the image name
        /// </summary>
        public String ImageName { get; set; }
        /// <summary>
        /// Gets or sets the image description
        /// </summary>
        public String Description { get; set; }
        #endregion Public properties
    }
}
