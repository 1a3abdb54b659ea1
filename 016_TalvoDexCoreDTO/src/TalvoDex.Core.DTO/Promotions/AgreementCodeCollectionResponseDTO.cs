using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class AgreementCodeCollectionResponseDTO : QueryCollectionResponse<AgreementCodeDTO>
    {
        #region Public constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AgreementCodeCollectionResponseDTO"/> class.
        /// </summary>
        public AgreementCodeCollectionResponseDTO()
        {
        }
        #endregion
    }
}
