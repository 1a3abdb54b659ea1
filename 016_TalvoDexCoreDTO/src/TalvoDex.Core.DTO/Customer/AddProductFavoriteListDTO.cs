using System;

namespace TalvoDex.Core.DTO
{
    public class AddProductFavoriteListDTO
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the list id
        /// </summary>
        public Guid ListId { get; set; }
        /// <summary>
        /// Gets or sets the product id
        /// </summary>
        public Guid ProductId { get; set; }
        #endregion Public properties
        #region Public constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AddProductFavoriteListDTO"/> class
        /// </summary>
        public AddProductFavoriteListDTO()
        {

        }
        #endregion Public constructors
    }

}
