/*
 * Holds a cart's coupon, by nullable id and by discount code; both stay null when no coupon is
 * given.
 */
using Evmeria.Core.Api;
using System;

namespace TalvoDex.Core.DTO
{
    public class StoreCartCouponInformationDTO
    {
        public Nullable<Guid> CouponId { get; set; }

        public string CouponDiscountCode { get; set; }

        public StoreCartCouponInformationDTO() { }
    }
}
