/*
 * Expired coupon shaped for UI binding through BindableBase. It holds the discount terms:
 * percentage, fixed amount, top limit and minimum amount, each amount with formatted text. It also
 * holds the supplier and product conditions with flags showing whether each was met, plus the
 * coupon types, due date, image and message texts. IsSelected is the only property routed through
 * BindableBase's SetProperty; the others are plain auto-properties that call nothing when
 * assigned.
 */
using Evmeria.Core.Mvvm;
using TalvoDex.Core.Shared.Enums;
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class ExpiredCouponDTO : BindableBase
    {
        /// <summary>
        /// Backing field for IsSelected. Write through the property so that SetProperty runs.
        /// </summary>
        private bool _isSelected;
        public string CouponCode { get; set; }
        public string Description { get; set; }
        public decimal MinimumAmount { get; set; }
        public string MinimumAmoutFormatted { get; set; }
        public bool AccomplishedMinimumAmount { get; set; }
        public decimal PercentageDiscount { get; set; }
        public decimal AmountDiscount { get; set; }
        public string AmountDiscountFormatted { get; set; }
        public decimal TopLimitDiscount { get; set; }
        public string TopLimitDiscountFormatted { get; set; }
        public bool HasSupplierInformation { get; set; }
        public bool AccomplishedSupplier { get; set; }
        /// <summary>
        /// SupplierInformation and the two lists below start non-null, so callers can fill them
        /// without null checks. A setter can still replace them with null.
        /// </summary>
        public SupplierMinifiedInformationDTO SupplierInformation { get; set; } = new SupplierMinifiedInformationDTO();
        public bool HasProductInformation { get; set; }
        public bool AccomplishedProduct { get; set; }
        public List<ProductMinifiedInformationDTO> ProductInformationCollection { get; set; } = new List<ProductMinifiedInformationDTO>();
        public List<CouponTypeEnum> CouponTypes { get; set; } = new List<CouponTypeEnum>();
        public DateTime DueDate { get; set; }
        public string DueDateFormatted { get; set; }
        public string DistributorReferenceCode { get; set; }
        public bool OnlyDisplayImage { get; set; }
        public string ImageUrl { get; set; }
        public string TermsConditions { get; set; }
        public string ExpirationMessage { get; set; }
        public string OutOfStockMessage { get; set; }
        public bool IsSelected
        {
            get => _isSelected;
            // The property name is passed explicitly with nameof rather than left to be inferred.
            set => SetProperty(ref _isSelected, value, nameof(IsSelected));
        }
    }
}
