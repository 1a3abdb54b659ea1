/*
 * Flat view of a product offered at a branch office. It carries prices and discount, catalogue
 * grouping names, business unit, site and distributor data, and manufacturer, brand, type and
 * supplier ids. Numeric values such as Price, NewPrice and DiscountPercentage sit beside
 * preformatted strings that are set separately and are not computed here.
 */
using TalvoDex.Core.Shared.Enums;
using System;

namespace TalvoDex.Core.DTO.Entity
{
    /// <summary>
    /// Representa un producto en la tienda (web, mobile, android, etc) es la clase base
    /// </summary>
    public class ProductStoreBaseDTO
    {
        public Guid ProductBranchOfficeId { get; set; }
        public string ImageName { get; set; }
        public string ReferenceCode { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Price, NewPrice, DiscountPercentage and Discount are independent decimals. Nothing in
        /// this class ties them together, so whatever fills the object has to keep them consistent.
        /// </summary>
        public decimal Price { get; set; }
        public decimal NewPrice { get; set; }
        public decimal DiscountPercentage { get; set; }
        public Guid ManufacturerId { get; set; }
        public Guid ProductBrandId { get; set; }
        public Guid ProductTypeId { get; set; }
        public string UnitMeasure { get; set; }
        public string ClassificationName { get; set; }
        public string DepartmentName { get; set; }
        public string BusinessUnitCode { get; set; }
        public string BusinessUnitName { get; set; }
        public string SiteCode { get; set; }
        public string SiteName { get; set; }
        public string DistributorName { get; set; }
        public string DistributorReferenceCode { get; set; }
        public Guid ProductId { get; set; }
        public int MaxQuantity { get; set; }
        public decimal Discount { get; set; }
        public bool InFavoriteList { get; set; }
        public string Pum { get; set; }
        /// <summary>
        /// Content is nullable and pairs with the ContentUnitId string, so a product can have a
        /// unit id without a content amount.
        /// </summary>
        public decimal? Content { get; set; }
        public string ContentUnitId { get; set; }
        public string ProductCategory { get; set; }
        public string ProductGroup { get; set; }
        public string FormattedDiscountPercentage { get; set; }
        public decimal EarlyPaymentAmount { get; set; }
        public Guid SupplierId { get; set; }
        /// <summary>
        /// UnitMeasureId is nullable while UnitMeasure is a string, so a unit name can be present
        /// without an id.
        /// </summary>
        public Guid? UnitMeasureId { get; set; }
        public Guid BranchOfficeId { get; set; }
        public Guid BusinessUnitId { get; set; }

        public string ManufacturerName { get; set; }
        /// <summary>
        /// PriceFormatted and NewPriceFormatted are plain strings filled separately from Price and
        /// NewPrice.
        /// </summary>
        public string PriceFormatted { get; set; }
        public string NewPriceFormatted { get; set; }

    }
}
