using System;

namespace TalvoDex.Core.DTO
{
    public class ApplicableCouponGetAllInStoreViewRequestDTO
    {
        public Guid CustomerAddressId { get; set; }
        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicableCouponGetAllInStoreViewRequestDTO" /> class.
        /// </summary>
        public ApplicableCouponGetAllInStoreViewRequestDTO()
        {

        }
        #endregion
    }
}
