using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{

    public class AppVersionValidationResponseDTO : QueryResponse<AppVersionValidationDTO>
    {
        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AppVersionValidationResponseDTO"/> class.
        /// </summary>
        public AppVersionValidationResponseDTO()
        {
        }
        #endregion
    }
}
