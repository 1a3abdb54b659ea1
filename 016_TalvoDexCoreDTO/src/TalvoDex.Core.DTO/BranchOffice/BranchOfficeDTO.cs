using System;

namespace TalvoDex.Core.DTO
{
    public class BranchOfficeDTO
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the identifier for the Branch Office
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the Branch Office
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// Gets or sets the description of the Branch Office
        /// </summary>
        public String Description { get; set; }

        /// <summary>
        /// Gets or sets the identification of the Branch Office
        /// </summary>
        public String Identification { get; set; }

        /// <summary>
        /// Gets or sets the office identifier
        /// </summary>
        public Guid OfficeId { get; set; }

        /// <summary>
        /// Gets or sets the alternative name
        /// </summary>
        public String AlternativeName { get; set; }         
        #endregion Public properties
    }
}
