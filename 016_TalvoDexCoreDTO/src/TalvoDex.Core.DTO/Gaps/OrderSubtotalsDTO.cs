/*
 * Order subtotal breakdown in which most amounts come as a decimal plus a matching Formatted
 * string. It covers price-based and gross product subtotals, product, supplier and coupon
 * discounts, early payment, marking value, delivery cost, the shopping-club discount and the order
 * total. Nothing here computes or links the values, so whoever fills the object must keep each
 * number and its text in agreement.
 */
namespace TalvoDex.Core.DTO
{
    public class OrderSubtotalsDTO
    {
        public decimal SubtotalProductsDueToPrices { get; set; }
        public string SubtotalProductsDueToPricesFormatted { get; set; }
        public decimal SubtotalGrossByProducts { get; set; }
        public string SubtotalGrossByProductsFormatted { get; set; }
        public decimal TotalOrder { get; set; }
        public string TotalOrderFormatted { get; set; }
        public decimal SubtotalProductDiscounts { get; set; }
        public string SubtotalProductDiscountsFormatted { get; set; }
        public decimal DeliveryCost { get; set; }
        public string DeliveryCostFormatted { get; set; }
        public decimal SubtotalCoupons { get; set; }
        public string SubtotalCouponsFormatted { get; set; }
        public decimal SubtotalEarlyPaymentByProduct { get; set; }
        public string SubtotalEarlyPaymentByProductFormatted { get; set; }
        public decimal SubtotalMarkingValueByProducts { get; set; }
        public string SubtotalMarkingValueByProductsFormatted { get; set; }
        /// <summary>
        /// Unlike its neighbours, this value has no formatted string counterpart.
        /// </summary>
        public decimal SubtotalNetByProducts { get; set; }
        public decimal SubtotalSupplierDiscounts { get; set; }
        public string SubtotalSupplierDiscountsFormatted { get; set; }
        public decimal UnitDiscountShoppingClubTotal { get; set; }
        public string UnitDiscountShoppingClubTotalFormatted { get; set; }
    }
}
