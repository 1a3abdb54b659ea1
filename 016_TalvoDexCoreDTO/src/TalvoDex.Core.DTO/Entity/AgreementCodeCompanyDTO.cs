using System;

namespace TalvoDex.Core.DTO
{

    public class AgreementCodeCompanyDTO
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the identifier of the agreement code company.
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Gets or sets the identification type of the agreement code company.
        /// </summary>
        public Guid IdentificationTypeId { get; set; }

        /// <summary>
        /// Gets or sets the identification number of the agreement code company.
        /// </summary>
        public string IdentificationNumber { get; set; }

        /// <summary>
        /// Gets or sets the agreement code company public or private condition.
        /// </summary>
        public string AllianceType { get; set; }

        /// <summary>
        /// Gets or sets the name of the agreement code company.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="AgreementCodeCompanyDTO"/> is deleted.
        /// </summary>
        public bool IsDeleted { get; set; }


        /// <summary>
        /// Gets or sets the type of the agreement code company identification.
        /// </summary>
        public IdentificationTypeDTO IdentificationType { get; set; }

        #endregion Public properties
    }
}
