using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{

    public class AgreementCodeRequestDTO : QueryRequest<AgreementCodeDTO>
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AgreementCodeRequestDTO"/> class.
        /// </summary>
        public AgreementCodeRequestDTO()
        {

        }
        #endregion
    }
}
