/*
 * Component line of an order-detail card: a quantity, a decimal price, and ready-formatted price
 * and total strings.
 */
namespace TalvoDex.Core.DTO
{
    public class OrderDetailComponentSummaryCardDTO
    {
        public string ProductName { get; set; }
        public string DistributorName { get; set; }
        public int Quantity { get; set; }
        public decimal Price { get; set; }
        public string PriceFormatted { get; set; }
        public string TotalFormatted { get; set; }
    }
}
