/*
 * Carries one catalog product as shown in the cart: identity, naming and classification, image,
 * distributor, discount flags, pricing and quantity limits. Unlike the dynamic kit type it has no
 * inheritance and no formatted price text. It can also hold a StoreCartDynamicKitDTO for kit
 * quantity rules.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class StoreCartProductInformationDTO
    {
        public Guid InternalId { get; set; }
        public string ImageFullPath { get; set; }
        /// <summary>
        /// DiscountPercentage and Discount are two separate decimals; neither is computed from the
        /// other or from Price and NewPrice here.
        /// </summary>
        public decimal DiscountPercentage { get; set; }
        public bool TargetedOffer { get; set; }
        public bool IsMarking { get; set; }
        public bool IsImage { get; set; }

        public string Name { get; set; }
        public string UnitMeasure { get; set; }
        public string DistributorName { get; set; }
        public bool SoldOut { get; set; }
        public string ReferenceCode { get; set; }
        public decimal Discount { get; set; }

        public string ProductCategory { get; set; }
        public string ProductGroup { get; set; }
        public string DepartmentName { get; set; }
        public string ClassificationName { get; set; }
        public string ManufacturerName { get; set; }
        public string ImageName { get; set; }
        public string ImageBaseUrl { get; set; }

        /// <summary>
        /// MaxQuantity and CustomerLimit are independent caps; this type does not pick the lower
        /// one.
        /// </summary>
        public int MaxQuantity { get; set; }
        public decimal Price { get; set; }
        public decimal NewPrice { get; set; }
        public Guid ProductId { get; set; }
        public Guid ProductTypeId { get; set; }
        public Guid ProductBranchOfficeId { get; set; }
        public Guid SupplierId { get; set; }
        public string ProductType { get; set; }
        public int CustomerLimit { get; set; }
        /// <summary>
        /// No initializer, so this stays null unless the producer sets it, and consumers must check
        /// before reading kit quantities.
        /// </summary>
        public StoreCartDynamicKitDTO DynamicKit { get; set; }
    }
}
