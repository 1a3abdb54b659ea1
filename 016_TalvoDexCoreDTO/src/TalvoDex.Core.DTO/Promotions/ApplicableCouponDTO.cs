/*
 * Describes one coupon offered to a customer, keeping raw amounts and dates beside their
 * preformatted display strings. It derives from BindableBase so that changes to IsSelected pass
 * through the base class's SetProperty, while every other property is a plain auto-property.
 * Supplier and product data use the two name-only types declared after it.
 */
using System;
using System.Collections.Generic;
using Evmeria.Core.Extensions;
using Evmeria.Core.Mvvm;
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.DTO
{
    public class ApplicableCouponDTO : BindableBase
    {
        public string CouponCode { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// CouponTypes, SupplierInformation and ProductInformationCollection start non-null, so a
        /// freshly built coupon can be read without null checks on them.
        /// </summary>
        public List<CouponTypeEnum> CouponTypes { get; set; } = new();
        public decimal MinimumAmount { get; set; }
        public string MinimumAmoutFormatted { get; set; }
        public bool AccomplishedMinimumAmount { get; set; }
        public decimal PercentageDiscount { get; set; }
        public decimal AmountDiscount { get; set; }
        public string AmountDiscountFormatted { get; set; }
        public decimal TopLimitDiscount { get; set; }
        public string TopLimitDiscountFormatted { get; set; }
        public bool HasSupplierInformation { get; set; }
        public SupplierMinifiedInformationDTO SupplierInformation { get; set; } = new();
        public bool AccomplishedSupplier { get; set; }
        public bool HasProductInformation { get; set; }
        public bool AccomplishedProduct { get; set; }
        public List<ProductMinifiedInformationDTO> ProductInformationCollection { get; set; } = new();
        public DateTime DueDate { get; set; }
        public string DueDateFormatted { get; set; }
        public string DistributorReferenceCode { get; set; }
        public bool OnlyDisplayImage { get; set; }
        public string ImageUrl { get; set; }
        public string TermsConditions { get; set; }
        public string ExpirationMessage { get; set; }
        public string OutOfStockMessage { get; set; }

        /// <summary>
        /// A backing field is needed here because IsSelected is the one property whose setter goes
        /// through SetProperty rather than being an auto-property.
        /// </summary>
        bool _isSelected;
        /// <summary>
        /// Gets or sets the IsSelected value
        /// </summary>
        public bool IsSelected 
        {
            get => _isSelected;
            set => this.SetProperty( ref _isSelected, value );
        }
        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicableCouponDTO"/> class.
        /// </summary>
        public ApplicableCouponDTO()
        {
        }
        #endregion
    }

    /// <summary>
    /// Name-only holder. SupplierInformation is created with a new instance, so its Name is null
    /// until it is set.
    /// </summary>
    public class SupplierMinifiedInformationDTO
    {
        public string Name { get; set; }
    }

    public class ProductMinifiedInformationDTO
    {
        public string Name { get; set; }
    }

}
