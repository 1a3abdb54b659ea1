using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{

    public class AgreementCodeSaveChangesResponseDTO : QueryResponse<AgreementCodeDTO>
    {
        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AgreementCodeSaveChangesResponseDTO"/> class.
        /// </summary>
        public AgreementCodeSaveChangesResponseDTO()
        {
        }

        #endregion
    }
}
