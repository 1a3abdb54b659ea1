/*
 * Sort orders with explicit values 0 to 6; Na, 0, is the default value.
 */
namespace TalvoDex.Core.Shared.Enums
{
    public enum SortSetting
    {
        Na = 0,
        PriceAsc = 1,
        PriceDesc = 2,
        NewestPromotions = 3,
        HigherDiscountPercentage = 4,
        MostPurchased = 5,
        Promotions = 6
    }
}
