/*
 * Flat data holder for one product as offered at a branch office: identifiers, names, prices,
 * limits and display flags. It has no logic, so any value a caller leaves unset keeps its type
 * default (Guid.Empty, zero, false or null).
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class ProductDetailInformationDTO
    {
        /// <summary>
        /// Nullable, unlike ProductBranchOfficeId, so a missing product id stays null instead of
        /// becoming Guid.Empty.
        /// </summary>
        public Guid? ProductId { get; set; }
        public Guid ProductBranchOfficeId { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string UnitMeasure { get; set; }
        public decimal Price { get; set; }
        public decimal NewPrice { get; set; }
        public string Description { get; set; }
        public int CustomerLimit { get; set; }
        public bool TargetedOffer { get; set; }
        public string DistributorName { get; set; }
        public decimal DiscountPercentage { get; set; }
        /// <summary>
        /// Text form held beside DiscountPercentage. Nothing here keeps the two in step, so whoever
        /// fills this object sets both.
        /// </summary>
        public string DiscountPercentageFormatted { get; set; }
        public string ImageNames { get; set; }
        public string ReferenceCode { get; set; }
        public decimal Discount { get; set; }
        public string DepartmentName { get; set; }
        public string CategoryName { get; set; }
        public string ClassificationName { get; set; }
        public string ManufacturerName { get; set; }
        public int MaxQuantity { get; set; }
        public long Code { get; set; }
        public bool IsMarking { get; set; }
        public bool IsImage { get; set; }
        public decimal EarlyPaymentAmount { get; set; }
        public string DistributorReferenceCode { get; set; }
        public Guid BusinessUnitId { get; set; }
        public Guid BranchOfficeId { get; set; }
        public Guid ProductTypeId { get; set; }
        public string ProductTypeReferenceCode { get; set; }
        /// <summary>
        /// Like NewPriceFormatted, this is filled separately from its decimal counterpart.
        /// </summary>
        public string PriceFormatted { get; set; }
        public string NewPriceFormatted { get; set; }
    }
}
