using System;

namespace TalvoDex.Core.DTO
{

    public class AgreementCodeItemDTO
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the identifier of the AgreementCode store
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the AgreementCode
        /// </summary>
        public Guid AgreementCodeId { get; set; }

        /// <summary>
        /// Gets or sets the code
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="AgreementCodeItemDTO"/> is deleted.
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Gets or sets the agreement code.
        /// </summary>
        public AgreementCodeDTO AgreementCode { get; set; }
        #endregion Public properties
    }
}
