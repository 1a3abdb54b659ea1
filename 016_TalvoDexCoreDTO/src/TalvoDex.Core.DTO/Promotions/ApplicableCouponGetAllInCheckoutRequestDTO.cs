using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class ApplicableCouponGetAllInCheckoutRequestDTO
    {
        public Guid CustomerAddressId { get; set; }

        public List<StoreCartCalculatedDTO> StoreCartCollection { get; set; } = new();
        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicableCouponGetAllInCheckoutRequestDTO" /> class.
        /// </summary>
        public ApplicableCouponGetAllInCheckoutRequestDTO()
        {

        }
        #endregion
    }
}
