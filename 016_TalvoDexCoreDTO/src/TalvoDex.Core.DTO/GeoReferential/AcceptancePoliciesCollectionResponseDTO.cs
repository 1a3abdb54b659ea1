using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class AcceptancePoliciesCollectionResponseDTO : QueryCollectionResponse<AcceptancePoliciesDTO>
    {
        #region Public constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AcceptancePoliciesCollectionResponseDTO"/> class.
        /// </summary>
        public AcceptancePoliciesCollectionResponseDTO()
        {
        }
        #endregion
    }
}
