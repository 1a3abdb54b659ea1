using System;
namespace TalvoDex.Core.DTO
{
    public class AssociationMinifiedDTO
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public String Description { get; set; }
        #endregion Public properties
    }
}
