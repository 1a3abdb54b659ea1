using System;

namespace TalvoDex.Core.DTO
{
    public class ActivateAccountResponseDTO : ResponseBaseDTO
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the customer username
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the customer email
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the customer phone number
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the user id
        /// </summary>
        public Guid UserId { get; set; }
        #endregion Public properties
    }
}
