using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class BonusGiftRequestDTO : QueryRequest<BonusGiftDTO>
    {
        /// <summary>
        /// Gets or sets the CustomerIdentification
        /// </summary>
        public string CustomerIdentification{ get; set; }
    }
}
