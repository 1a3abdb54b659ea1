using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class ActivateAccountRequestDTO
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the customer username or register by nickname
        /// </summary>
        public string Username { get; set; }
        #endregion Public properties
        #region Public constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ActivateAccountRequestDTO"/> class
        /// </summary>
        public ActivateAccountRequestDTO()
        {

        }
        #endregion Public constructors
    }
}
