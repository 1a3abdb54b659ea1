namespace Evmeria.Mobile.Core.Entity
{
    /// <summary>
    /// Local entity extended properties
    /// </summary>
    public class LocalEntityExtendedProperties
    {
        #region Properties

        /// <summary>
        /// Gets or sets a key that references the payload
        /// </summary>
        public string? PayloadKey { get; set; }

        /// <summary>
        /// Gets or sets a value that indicates whether the record cache is enabled
        /// </summary>
        public bool IsCacheEnable { get; set; }

        /// <summary>
        /// Gets or sets the fields to search delimited by comma
        /// </summary>
        public string? FieldsToSearch { get; set; }

        /// <summary>
        /// Gets or sets the first extra field
        /// </summary>
        public string? Extra1 { get; set; }

        /// <summary>
        /// Gets or sets the second extra field
        /// </summary>
        public string? Extra2 { get; set; }

        /// <summary>
        /// Gets or sets the third extra field
        /// </summary>
        public string? Extra3 { get; set; } 

        #endregion
    }
}
