/*
 * Holds the positive-balance and gift-bonus amounts applied to an order, both zero by default.
 */
namespace TalvoDex.Core.DTO
{
    public class StoreCartDiscountsAppliedToOrderDTO
    {
        public decimal PositiveBalance { get; set; }
        public decimal GiftBonus { get; set; }
    }
}
