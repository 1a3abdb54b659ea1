using System;
using System.Collections.Generic;

namespace TalvoDex.Core.DTO
{
    public class AgreementCodeDTO
    {
        public AgreementCodeDTO()
        {
            AgreementCodeCustomer = new HashSet<AgreementCodeCustomerDTO>();
            AgreementCodeItem = new HashSet<AgreementCodeItemDTO>();
            Coupon = new HashSet<CouponDTO>();
        }
        #region Public properties
        /// <summary>
        /// Gets or sets the identifier of the AgreementCode store
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the AgreementCodeCompany
        /// </summary>
        public Guid AgreementCodeCompanyId { get; set; }

        /// <summary>
        /// Gets or sets the boolean value indicating which code type we have.
        /// </summary>
        public bool CodeByUser { get; set; }

        /// <summary>
        /// Gets or sets the boolean value indicating whether is a general code registration.
        /// </summary>
        public bool GeneralCode { get; set; }

        /// <summary>
        /// Gets or sets the reference code
        /// </summary>
        public string ReferenceCode { get; set; }

        /// <summary>
        /// Gets or sets the code entered by user
        /// </summary>
        public string UserCode { get; set; }

        /// <summary>
        /// Gets or sets the generated code quantity
        /// </summary>
        public int AgreementCodeQuantity { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the BusinessUnit
        /// </summary>
        public Guid BusinessUnitId { get; set; }

        /// <summary>
        /// Gets or sets the value indicating if the agreement code is active
        /// </summary>
        public Boolean Active { get; set; }

        /// <summary>
        /// Gets or sets the justification.
        /// </summary>
        public string Justification { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="AgreementCodeDTO"/> is deleted.
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Gets or sets the agreement code company.
        /// </summary>
        public AgreementCodeCompanyDTO AgreementCodeCompany { get; set; }

        /// <summary>
        /// Gets or sets the business unit.
        /// </summary>
        public BusinessUnitDTO BusinessUnit { get; set; }

        public DateTime? CreatedAt { get; set; }

        public int AgreementCodeQuantityGenerated { get; set; }

        #endregion Public properties

        public virtual ICollection<AgreementCodeCustomerDTO> AgreementCodeCustomer { get; set; }
        public virtual ICollection<AgreementCodeItemDTO> AgreementCodeItem { get; set; }
        public virtual ICollection<CouponDTO> Coupon { get; set; }
    }
}
