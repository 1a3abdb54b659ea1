namespace Evmeria.Mobile.Core.Entity
{
    /// <summary>
    /// Platform condifguration settings
    /// </summary>
    public class PlatformCondifgurationSettings
    {
        #region Properties

        /// <summary>
        /// Gets or sets the system definition id related
        /// </summary>
        public string? SystemDefId { get; set; }

        #endregion
    }
}
