using System;
using Evmeria.Core.Api;
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.DTO
{
    public class BannerPopUpPromotionalRequestDTO : QueryRequest<BannerPopUpInformationDTO>
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the banner section
        /// </summary>
        public String BannerSection { get; set; } = BannerSectionEnum.Dashboard.ToString();
        /// <summary>
        /// Gets or sets the branch office identifier
        /// </summary>
        public Guid BranchOfficeId { get; set; }
        /// <summary>
        /// Gets or sets the customer address identifier
        /// </summary>
        public Guid CustomerAddressId { get; set; }
        /// <summary>
        /// Gets or sets the include content category
        /// </summary>
        public Boolean IncludeContentCategory { get; set; }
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
