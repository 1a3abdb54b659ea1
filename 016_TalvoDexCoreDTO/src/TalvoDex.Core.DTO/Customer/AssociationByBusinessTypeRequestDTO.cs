using System;

namespace TalvoDex.Core.DTO
{
    public class AssociationByBusinessTypeRequestDTO
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the business type identifier
        /// </summary>
        public Guid BusinessTypeId { get; set; }
        #endregion Public properties
        #region Public constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AssociationByBusinessTypeRequestDTO"/> class
        /// </summary>
        public AssociationByBusinessTypeRequestDTO()
        {

        }
        #endregion Public constructors
    }
}
