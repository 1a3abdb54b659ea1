using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{

    public class BonusGiftResponseDTO : QueryResponse<BonusGiftDTO>
    {
        /// <summary>
        /// Gets or sets the AvailableValue
        /// </summary>
        public decimal AvailableValue { get; set; }
        /// <summary>
        /// Gets or sets the AvailableValueFormatted
        /// </summary>
        public string AvailableValueFormatted { get; set; }
    }
}
