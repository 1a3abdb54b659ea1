/*
 * Coupon definition that combines discount values, usage counters, a validity window, optional
 * scoping Guids and audit fields. It also holds nested agreement-code and supplier records and
 * three Guid lists.
 */
using TalvoDex.Core.DTO.Entity;
using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class CouponDTO
    {
        public Guid Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Percentage, Price and Amount are all nullable decimals, so each one may be absent
        /// independently of the others.
        /// </summary>
        public decimal? Percentage { get; set; }
        public decimal? Price { get; set; }
        /// <summary>
        /// Count and CountUsed are plain ints that default to 0. This class sets no bound between
        /// them.
        /// </summary>
        public int Count { get; set; }
        public int CountUsed { get; set; }
        public decimal? Amount { get; set; }
        public bool? OneByUser { get; set; }
        public bool? FirstTime { get; set; }
        public Guid? ByCategory { get; set; }
        public Guid? ByDepartment { get; set; }
        public Guid? GiveProduct { get; set; }
        public Guid? BySuplier { get; set; }
        /// <summary>
        /// StartDate and EndDate are non-nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool IsDeleted { get; set; }
        public decimal? TopLimitAmount { get; set; }
        public bool? DiscountOnProduct { get; set; }
        public Guid? AgreementCodeId { get; set; }
        public string UrlTermsConditions { get; set; }
        public Guid? TrazabilityRowIdentification { get; set; }
        public bool IsPromotionExcluded { get; set; }
        public long LastModifiedAtInt { get; set; }
        public string AssignedTo { get; set; }
        /// <summary>
        /// AgreementCode sits beside the nullable AgreementCodeId, and the two are not linked by
        /// any code in this class.
        /// </summary>
        public AgreementCodeDTO AgreementCode { get; set; }
        public CouponSupplierDTO CouponSupplier { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedAt { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime? ModifiedAt { get; set; }
        /// <summary>
        /// These three lists are not initialized and stay null until they are assigned.
        /// </summary>
        public List<Guid> BranchOffice { get; set; }
        public List<Guid> BusinessUnit { get; set; }
        public List<Guid> Product { get; set; }
    }
}
