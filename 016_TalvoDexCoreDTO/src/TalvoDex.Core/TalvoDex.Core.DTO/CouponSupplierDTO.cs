/*
 * Link row that joins one coupon to one supplier by Guid and carries a deleted flag.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class CouponSupplierDTO
    {
        public Guid Id { get; set; }
        public Guid CouponId { get; set; }
        public Guid SupplierId { get; set; }
        public bool IsDeleted { get; set; }
    }
}
