/*
 * Cart line item built on BindableBase, holding the quantity, product, kit product, per-unit
 * shopping-club discount, marking value, rating and preformatted price strings.
 */
using Evmeria.Core.Mvvm;

namespace TalvoDex.Core.DTO
{
    public class OrderItemDTO : BindableBase
    {
        public int Quantity { get; set; }
        public decimal UnitDiscountShoppingClub { get; set; }
        /// <summary>
        /// OrderItemCollectionDTO's Guid indexer matches on this Product's Id and skips items whose
        /// Product is null.
        /// </summary>
        public ProductDTO Product { get; set; }
        public Guid InternalId { get; set; }
        public KitProduct KitProduct { get; set; }
        public string PriceFormatted { get; set; }
        public string NewPriceFormatted { get; set; }
        public string TotalItemFormatted { get; set; }
        public decimal MarkingValue { get; set; }
        public double Raiting { get; set; }
        public string ProductType { get; set; }
    }
}
