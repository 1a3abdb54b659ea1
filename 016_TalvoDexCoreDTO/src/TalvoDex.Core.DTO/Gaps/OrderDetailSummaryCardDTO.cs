/*
 * Order-detail line card holding an original price and a new price, each as a decimal plus
 * formatted text, and a Components list of sub-lines that starts empty.
 */
namespace TalvoDex.Core.DTO
{
    public class OrderDetailSummaryCardDTO
    {
        public string ProductName { get; set; }
        public string DistributorName { get; set; }
        public int Quantity { get; set; }
        public decimal Price { get; set; }
        public string PriceFormatted { get; set; }
        public decimal NewPrice { get; set; }
        public string NewPriceFormatted { get; set; }
        public string TotalFormatted { get; set; }
        /// <summary>
        /// Set independently of Components; nothing here keeps it in step with the list's count.
        /// </summary>
        public bool HasComponents { get; set; }
        public List<OrderDetailComponentSummaryCardDTO> Components { get; set; } = new();
    }
}
