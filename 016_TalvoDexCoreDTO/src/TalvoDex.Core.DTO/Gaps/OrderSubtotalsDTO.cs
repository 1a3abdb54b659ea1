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
    }
}
