using System;
namespace TalvoDex.Core.DTO
{
    public class BusinessTypeDTO
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        public String Code { get; set; }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public String Name { get; set; }
        #endregion Public properties
    }
}
