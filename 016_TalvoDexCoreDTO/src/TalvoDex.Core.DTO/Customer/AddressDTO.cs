using System;

namespace TalvoDex.Core.DTO
{
    public class AddressDTO: CustomerAddressDTO
    {
        #region Public properties
        /// <summary>
        /// Gets or sets if is an principal address
        /// </summary>
        public Boolean Principal { get; set; }
        #endregion Public properties
        #region Public constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AddressDTO"/> class
        /// </summary>
        public AddressDTO()
        {

        }
        #endregion Public constructors
    }
}
