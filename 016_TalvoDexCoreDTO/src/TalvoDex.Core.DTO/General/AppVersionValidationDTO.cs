using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class AppVersionValidationDTO
    {
        /// <summary>
        /// Gets or sets the show message
        /// </summary>
        public Boolean ShowMessage { get; set; }

        /// <summary>
        /// Gets or sets the must update
        /// </summary>
        public Boolean MustUpdate { get; set; }

        /// <summary>
        /// Gets or sets the update text
        /// </summary>
        public String UpdateText { get; set; }

        /// <summary>
        /// Gets or sets the updated button
        /// </summary>
        public String ButtonText { get; set; }

        /// <summary>
        /// Gets or sets the collection of store information
        /// </summary>
        public List<AppVersionStoreInformationDTO> StoreInformationCollection { get; set; } = new();

    }

    public class AppVersionStoreInformationDTO
    {
        /// <summary>
        /// Gets or sets the image url
        /// </summary>
        public String ImageUrl { get; set; }

        /// <summary>
        /// Gets or sets the store url
        /// </summary>
        public String StoreUrl { get; set; }
    }

}
