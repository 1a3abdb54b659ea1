/*
 * Discounts applied to an order for one distributor: its reference code with the positive balance
 * and gift bonus amounts used.
 */
namespace TalvoDex.Core.DTO
{
    public class DistributorDiscountsAppliedToOrderDTO
    {
        #region Properties
        public string DistributorReferenceCode { get; set; }

        public decimal PositiveBalance { get; set; }

        public decimal GiftBonus { get; set; }
        #endregion
    }
}
