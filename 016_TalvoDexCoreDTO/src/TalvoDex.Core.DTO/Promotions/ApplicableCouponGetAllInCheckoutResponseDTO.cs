using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class ApplicableCouponGetAllInCheckoutResponseDTO
    {
        /// <summary>
        /// Gets or sets the applicable coupons
        /// </summary>
        public List<ApplicableCouponDTO> ApplicableCoupon { get; set; }
        /// <summary>
        /// Gets or sets the expired coupons
        /// </summary>
        public List<ExpiredCouponDTO> ExpiredCoupon { get; set; }
        /// <summary>
        /// Gets or sets the coupon message
        /// </summary>
        public string CouponMessage { get; set; }
    }
}
