using System;

namespace TalvoDex.Core.DTO
{
    public class CityWithBranchOfficeDTO
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the city identifier
        /// </summary>
        public Guid CityId { get; set; }

        /// <summary>
        /// Gets or sets the city name
        /// </summary>
        public String CityName { get; set; }

        /// <summary>
        /// Gets or sets the branch office identifier
        /// </summary>
        public Guid BranchOfficeId { get; set; }

        /// <summary>
        /// Gets or sets the branch office reference code
        /// </summary>
        public String BranchOfficeReferenceCode { get; set; }

         /// <summary>
        /// Gets or sets the city code
        /// </summary>
        public String Code { get; set; }

        #endregion Public properties
    }
}
