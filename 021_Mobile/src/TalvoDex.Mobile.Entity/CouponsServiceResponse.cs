/*
 * Holds a coupon message and the applicable and expired coupon lists, both starting empty rather
 * than null.
 */
using TalvoDex.Core.DTO;
using System.Collections.Generic;

namespace TalvoDex.Mobile.Entity
{
    public class CouponsServiceResponse
    {
        public string CouponMessage { get; set; }
        public List<ApplicableCouponDTO> ApplicableCoupons { get; set; } = new();
        public List<ExpiredCouponDTO> ExpiredCoupons { get; set; } = new();
    }
}
