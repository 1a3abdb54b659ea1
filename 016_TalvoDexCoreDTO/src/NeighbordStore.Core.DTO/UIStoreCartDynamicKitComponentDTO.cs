/*
 * One component of a dynamic kit in the cart, with product and supplier ids, image, name, price
 * and its formatted text, background colours for mobile and web, and quantity limits.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class UIStoreCartDynamicKitComponentDTO
    {
        public Guid InternalId { get; set; }
        public Guid ProductBranchOfficeId { get; set; }
        public string ImageFullPath { get; set; }
        public string Name { get; set; }
        public string UnitMeasure { get; set; }
        public string ReferenceCode { get; set; }
        public int MaxQuantity { get; set;}
        /// <summary>
        /// Quantity, MinQuantity, MaxQuantity and Balance are separate ints. Nothing in this class
        /// keeps Quantity between the minimum and the maximum.
        /// </summary>
        public int Quantity { get; set; }
        public int Balance { get; set; }
        public decimal Price { get; set; }
        public string PriceFormatted { get; set; }
        public string BackgroundColorHexMobile { get; set; }
        public string BackgroundColorHexWeb { get; set; }
        public string ComponentType { get; set; }
        public int MinQuantity { get; set; }
        /// <summary>
        /// IsFixed and IsOptional are independent flags; this class does not stop both from being
        /// true.
        /// </summary>
        public bool IsFixed { get; set; }
        public bool IsOptional { get; set; }
        public Guid RecordId { get; set; }
        public Guid SupplierId { get; set; }
    }
}
