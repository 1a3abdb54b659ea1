using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{

    public class AgreementCodeResponseDTO : QueryResponse<AgreementCodeDTO>
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the Agreement code.
        /// </summary>
        public AgreementCodeCollectionDTO AgreementCodes { get; set; } = new AgreementCodeCollectionDTO();
        #endregion

        #region Public constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AgreementCodeResponseDTO"/> class.
        /// </summary>
        public AgreementCodeResponseDTO()
        {
        }
        #endregion
    }
}
