/*
 * Describes a dynamic kit for display and ordering. StoreCartDynamicKitInformationBaseDTO holds
 * the identity, price and quantity fields that the kit and each of its parts share. The kit type
 * adds catalog, distributor, discount and image data. The component type adds role flags and a
 * balance. The kit keeps its parts in two lists, regular and gift, and can also carry a
 * StoreCartDynamicKitDTO with its quantity rules.
 */
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    [Serializable]
    public class StoreCartDynamicKitInformationDTO : StoreCartDynamicKitInformationBaseDTO
    {
        /// <summary>
        /// These quantities and Observations are separate properties from the same-named ones on
        /// DynamicKit; nothing here copies one set to the other.
        /// </summary>
        public int FixedQuantity { get; set; }
        public int OptionalQuantity { get; set; }
        public string Observations { get; set; }

        public string ImageBaseUrl { get; set; }

        /// <summary>
        /// CustomerLimit sits beside the inherited MaxQuantity as a second, independent quantity
        /// cap; this type does not combine them.
        /// </summary>
        public int CustomerLimit { get; set; }
        public decimal DiscountPercentage { get; set; }
        public bool TargetedOffer { get; set; }

        public bool IsMarking { get; set; }
        public bool IsImage { get; set; }
        public string ImageName { get; set; }

        public string DistributorName { get; set; }
        public string DistributorReferenceCode { get; set; }
        public bool SoldOut { get; set; }
        public decimal Discount { get; set; }

        public string ClassificationName { get; set; }
        public string DepartmentName { get; set; }
        public string ManufacturerName { get; set; }
        public string ProductCategory { get; set; }
        public string ProductGroup { get; set; }
        public System.Guid ProductId { get; set; }
        public System.Guid ProductTypeId { get; set; }

        /// <summary>
        /// RegularComponents and GiftComponents have no initializer, so both are null until the
        /// producer assigns them, and readers must handle that.
        /// </summary>
        public List<StoreCartDynamicKitComponentInformationDTO> RegularComponents { get; set; }

        public List<StoreCartDynamicKitComponentInformationDTO> GiftComponents { get; set; }

        /// <summary>
        /// Null unless assigned; when set, its FixedQuantity and OptionalQuantity may differ from
        /// the values on this object.
        /// </summary>
        public StoreCartDynamicKitDTO DynamicKit { get; set; }
    }

    /// <summary>
    /// Shared by the kit and every component, so identity, pricing and quantity are read the same
    /// way at both levels.
    /// </summary>
    public class StoreCartDynamicKitInformationBaseDTO
    {
        public Guid InternalId { get; set; }
        public string ImageFullPath { get; set; }
        public string Name { get; set; }
        public string UnitMeasure { get; set; }
        public string ReferenceCode { get; set; }

        public int MaxQuantity { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// Price and NewPrice are independent decimals; the code here does not require NewPrice to
        /// be lower or even set.
        /// </summary>
        public decimal NewPrice { get; set; }
        public System.Guid ProductBranchOfficeId { get; set; }
        public System.Guid SupplierId { get; set; }

        public string ProductType { get; set; }
        public int Quantity { get; set; }
        /// <summary>
        /// The formatted strings are not derived from Price and NewPrice in this code, so whoever
        /// fills the decimals must also refresh the text.
        /// </summary>
        public string PriceFormatted { get; set; }
        public string NewPriceFormatted { get; set; }
    }

    /// <summary>
    /// IsFixed, IsOptional and IsGift are separate booleans, and nothing here prevents more than
    /// one from being true at once.
    /// </summary>
    public class StoreCartDynamicKitComponentInformationDTO : StoreCartDynamicKitInformationBaseDTO
    {
        public bool IsFixed { get; set; }
        public bool IsOptional { get; set; }
        public bool IsGift { get; set; }
        public string BackgroundColorHexMobile { get; set; }
        public string BackgroundColorHexWeb { get; set; }
        public System.Guid RecordId { get; set; }
        public int MinQuantity { get; set; }
        /// <summary>
        /// Balance is an int with a separately supplied text form in BalanceFormatted.
        /// </summary>
        public int Balance { get; set; }
        public string BalanceFormatted { get; set; }
    }
}
