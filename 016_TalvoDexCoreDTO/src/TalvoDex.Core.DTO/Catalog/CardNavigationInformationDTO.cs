using System;
using TalvoDex.Core.Shared.Attributes;
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.DTO
{

    public class CardNavigationInformationDTO
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the card navigation type
        /// </summary>
        public ProductCardNavigationTypeEnum NavigationType { get; set; }
        /// <summary>
        /// Gets or sets the name of the link
        /// </summary>
        public String LinkName { get; set; }
        /// <summary>
        /// Gets or sets an indicator of whether the link name was defined.
        /// </summary>
        public Boolean HasLinkName { get; set; }
        /// <summary>
        /// Gets or sets an indication of what should be displayed according to the navigation mode.
        /// </summary>
        public Guid DestinyId { get; set; }
        /// <summary>
        /// Gets or sets an indication of what should be displayed according to the navigation mode.
        /// </summary>
        public String DestinyName { get; set; }
        /// <summary>
        /// Gets or sets an indication of what should be displayed according to the navigation mode.
        /// </summary>
        public String ParentDestinyName { get; set; }
        /// <summary>
        /// Gets or sets an indication of what should be displayed according to the navigation mode.
        /// </summary>
        public Guid ParentDestinyId { get; set; }
        /// <summary>
        /// Gets or sets the destiny web content url
        /// </summary>
        public String DestinyContentUrl { get; set; }
        /// <summary>
        /// Gets or sets the image link url
        /// </summary>
        public String ImageLinkUrl { get; set; }
        /// <summary>
        /// Gets or sets an indicator of whether the link image was defined.	
        /// </summary>
        public Boolean HasImageLink { get; set; }
        /// <summary>
        /// Gets or sets the destiny content type
        /// </summary>
        public ContentBySupplierContentTypeAttribute.ContentTypeEnum ContentType { get; set; }
        #endregion Public properties
    }
}
