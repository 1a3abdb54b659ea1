/*
 * Coupon scopes with explicit values, Basic 0 through Product 4.
 */
namespace TalvoDex.Core.Shared.Enums
{
    public enum CouponTypeEnum
    {
        Basic = 0,
        BranchOffice = 1,
        BusinessUnit = 2,
        Supplier = 3,
        Product = 4
    }
}
