using System;

namespace TalvoDex.Core.DTO
{

    public class BannerNavigationInformation
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the department identifier
        /// </summary>
        public Guid? DepartmentId { get; set; }
        /// <summary>
        /// Gets or sets the department name
        /// </summary>
        public String DepartmentName { get; set; }
        /// <summary>
        /// Gets or sets the category identifier
        /// </summary>
        public Guid? CategoryId { get; set; }
        /// <summary>
        /// Gets or sets the category name
        /// </summary>
        public String CategoryName { get; set; }
        /// <summary>
        /// Gets or sets the content sub-category identifier
        /// </summary>
        public Guid? ContentSubCategoryId { get; set; }
        /// <summary>
        /// Gets or sets the sub-category menu name
        /// </summary>
        public String ContentSubCategoryName { get; set; }
        /// <summary>
        /// Gets or sets the supplier name
        /// </summary>
        public String SupplierName { get; set; }

        /// <summary>
        /// Gets or sets the product information
        /// </summary>
        public BannerProductInformation ProductInformation { get; set; }
        #endregion Public properties
    }

    public class BannerProductInformation
    {
        /// <summary>
        /// Gets or sets the product identifier
        /// </summary>
        public Guid? ProductId { get; set; }
        /// <summary>
        /// Gets or sets the product branch office identifier
        /// </summary>
        public Guid? ProductBranchOfficeId { get; set; }
        /// <summary>
        /// Gets or sets the price formatted
        /// </summary>
        public String PriceFormatted { get; set; }
        /// <summary>
        /// Gets or sets the price decimal
        /// </summary>
        public decimal Price { get; set; }
        /// <summary>
        /// Gets or sets the classification
        /// </summary>
        public String ClassificationName { get; set; }
        /// <summary>
        /// Gets or sets the product name
        /// </summary>
        public String ProductName { get; set; }
        /// <summary>
        /// Gets or sets the unit measure name
        /// </summary>
        public String UnitMeasureName { get; set; }
        /// <summary>
        /// Gets or sets the description
        /// </summary>
        public String Description { get; set; }
        /// <summary>
        /// Gets or sets the price with discount
        /// </summary>
        public decimal NewPrice { get; set; }
        /// <summary>
        /// Gets or sets the discount percentage
        /// </summary>
        public decimal DiscountPercentage { get; set; }
        /// <summary>
        /// Gets or sets the name of the manufacturer
        /// </summary>
        public String ManufacturerName { get; set; }
        /// <summary>
        /// Gets or sets the name of the brand
        /// </summary>
        public String ProductBrandName { get; set; }
        /// <summary>
        /// Gets or sets the supplier name
        /// </summary>
        public String SupplierName { get; set; }
        /// <summary>
        /// Gets or sets the focus product is displayed in its principal category
        /// </summary>
        public Boolean ShowInPrincipalCategory { get; set; }
        /// <summary>
        /// Gets or sets the focus product is displayed in its alternative category
        /// </summary>
        public Boolean ShowInAlternCategory { get; set; }
        /// <summary>
        /// Gets or sets the unit measure id
        /// </summary>
        public Guid? UnitMeasureId { get; set; }
        /// <summary>
        /// Gets or sets the product type
        /// </summary>
        public String ProductType { get; set; }
    }
}
