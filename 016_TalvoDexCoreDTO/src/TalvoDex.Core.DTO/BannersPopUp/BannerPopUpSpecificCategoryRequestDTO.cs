using System;
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{

    public class BannerPopUpSpecificCategoryRequestDTO : QueryRequest<BannerPopUpSpecificCategoryDTO>
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the branch office identifier
        /// </summary>
        public Guid BranchOfficeId { get; set; }
        /// <summary>
        /// Gets or sets the customer address identifier
        /// </summary>
        public Guid CustomerAddressId { get; set; }
        /// <summary>
        /// Gets or sets the category identifier
        /// </summary>
        public Guid CategoryId { get; set; }
        /// <summary>
        /// Gets or sets the account information
        /// </summary>
        public Account Account { get; set; }
        /// <summary>
        /// Gets or sets the business unit identifier
        /// </summary>
        public Guid BusinessUnitId { get; set; }
        #endregion Public properties
    }
}
