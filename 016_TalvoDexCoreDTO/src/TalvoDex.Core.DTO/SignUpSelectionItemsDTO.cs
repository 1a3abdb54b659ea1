namespace TalvoDex.Core.DTO
{
    public class SignUpSelectionItemsDTO
    {
        /// <summary>
        /// Identifications Types
        /// </summary>
        public IEnumerable<IdentificationTypeDTO> IdentificationTypes { get; set; }

        /// <summary>
        /// State of TalvoDex
        /// </summary>
        public IEnumerable<StateDTO> States { get; set; }

        /// <summary>
        /// City of TalvoDex
        /// </summary>
        public IEnumerable<CityDTO> Cities { get; set; }

        /// <summary>
        /// Neighborhoods of TalvoDex
        /// </summary>
        public IEnumerable<NeighborhoodDTO> Neghborhoods { get; set; }

        /// <summary>
        /// Prefix of TalvoDex
        /// </summary>
        public IEnumerable<SelectionItemDTO> Prefix { get; set; }

        /// <summary>
        /// Street type
        /// </summary>
        public IEnumerable<SelectionItemDTO> StreetTypes { get; set; }

        /// <summary>
        /// Letters
        /// </summary>
        public IEnumerable<SelectionItemDTO> Letters { get; set; }

        /// <summary>
        /// Cardinal points
        /// </summary>
        public IEnumerable<SelectionItemDTO> CardinalPoints { get; set; }

        /// <summary>
        /// Business Types
        /// </summary>
        public IEnumerable<BusinessTypeDTO> BusinessTypes { get; set; }

        /// <summary>
        /// Tributes
        /// </summary>
        public IEnumerable<TributeDTO> Tributes { get; set; }

        /// <summary>
        /// Fiscal Responsabilities
        /// </summary>
        public IEnumerable<FiscalResponsabilityDTO> FiscalResponsabilities { get; set; }

        /// <summary>
        /// Economic Activities
        /// </summary>
        public IEnumerable<CiiuCodeDTO> CiiuCodes { get; set; }
    }
}
