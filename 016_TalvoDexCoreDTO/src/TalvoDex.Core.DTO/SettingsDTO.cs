namespace TalvoDex.Core.DTO
{
    /// <summary>
    /// Information of a parameter setting.
    /// </summary>
    public class SettingsDTO
    {
        /// <summary>
        /// Identifier of the Settings
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Key of the settings.
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// Value of the Settings
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Identifier of the BusinessUnitDTO related to the settings
        /// </summary>
        public Guid? BusinessUnitId { get; set; }

        /// <summary>
        /// Reference Code of the BusinessUnitDTO related to the settings
        /// </summary>
        public string? BusinessUnitReferenceCode { get; set; }

        /// <summary>
        /// Identifier of the BranchOfficeDTO related to the settings
        /// </summary>
        public Guid? BranchOfficeId { get; set; }

        /// <summary>
        /// Reference Code of the BranchOfficeDTO related to the settings
        /// </summary>
        public string? BranchOfficeReferenceCode { get; set; }

        /// <summary>
        /// Scope the settings apply to.
        /// </summary>
        public string ApplyTo { get; set; } = string.Empty;

        /// <summary>
        /// Indicates if the settings is deleted or not.
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Identifier of the Father of the Settings
        /// </summary>
        public Guid? FatherId { get; set; }

        /// <summary>
        /// Father of the Settings
        /// </summary>
        public SettingsDTO? Father { get; set; }
    }
}
