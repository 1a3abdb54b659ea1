/*
 * Coupon choice for one distributor: the distributor reference, an optional coupon id and the
 * discount code.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class DistributorCouponInformationDTO
	{
		public string DistributorReferenceCode { get; set; }
		public Guid? CouponId { get; set; }
		public string CouponDiscountCode { get; set; }
	}
}
