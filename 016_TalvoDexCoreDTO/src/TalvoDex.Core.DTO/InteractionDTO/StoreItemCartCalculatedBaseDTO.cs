/*
 * Holds the priced result for one cart line: unit prices, gross and net subtotals, limits, and
 * text forms of the amounts. This type derives none of them; SubTotalGross, SubTotalNet and the
 * formatted strings arrive already computed and must be kept consistent by their producer.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class StoreItemCartCalculatedBaseDTO
    {
        public Guid InternalId { get; set; }
        public int Quantity { get; set; }
        public Guid ProductBranchOfficeId { get; set; }
        public decimal Price { get; set; }
        public decimal NewPrice { get; set; }
        public decimal SubTotalGross { get; set; }
        public decimal SubTotalNet { get; set; }
        public int CustomerLimit { get; set; }
        public int MaxQuantity { get; set; }
        public System.Guid RecordId { get; set; }
        public string PriceFormatted { get; set; }
        public string NewPriceFormatted { get; set; }
        public string TotalItemFormatted { get; set; }
    }
}
