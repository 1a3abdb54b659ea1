using System;

namespace TalvoDex.Core.DTO
{
    public class BusinessUnitDTO
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the identifier of the business unit store
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the business unit
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the reference code of the business unit
        /// </summary>
        public string ReferenceCode { get; set; }

        /// <summary>
        /// Gets or sets the business model of the business unit
        /// </summary>
        public string BusinessModel { get; set; }
        #endregion Public properties
    }
}
