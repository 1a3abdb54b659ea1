/*
 * One line of an external order: the product reference, name and unit, the unit price and
 * quantity, and the line total, each amount with a formatted string.
 */
namespace TalvoDex.Core.DTO
{
    public class ExternalOrderDetailDTO
    {
        public string ProductReferenceCode { get; set; }

        public string ProductName { get; set; }

        public string ProductUnit { get; set; }

        public decimal ProductPrice { get; set; }

        public string ProductPriceFormatted { get; set; }

        public int ProductQuantity { get; set; }

        /// <summary>
        /// Stored as given, not computed here from ProductPrice times ProductQuantity.
        /// </summary>
        public decimal TotalLine { get; set; }

        public string TotalLineFormatted { get; set; }
    }
}
