using System;

namespace TalvoDex.Core.DTO
{
    public class AgreementCodeCustomerDTO
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the identifier of the AgreementCodeCustomer store
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the agreement code
        /// </summary>
        public Guid AgreementCodeId { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the customer
        /// </summary>
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Gets or sets the registration code
        /// </summary>
        public string RegistrationCode { get; set; }

        /// <summary>
        /// Gets or sets the send email
        /// </summary>
        public bool SendEmail { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="AgreementCodeCustomerDTO"/> is deleted.
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Gets or sets the agreement code.
        /// </summary>
        public AgreementCodeDTO AgreementCode { get; set; }

        /// <summary>
        /// Gets or sets the customer.
        /// </summary>
        public CustomerDTO Customer { get; set; }
        
        /// <summary>
        /// Gets or sets the created at.
        /// </summary>
        public DateTime? CreatedAt { get; set; }
        #endregion Public properties
    }
}
