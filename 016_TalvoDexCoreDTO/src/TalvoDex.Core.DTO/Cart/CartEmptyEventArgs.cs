using System;

namespace TalvoDex.Core.DTO
{
    public class CartEmptyEventArgs: EventArgs
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the argument to indicate if cleaned has succeded
        /// </summary>
        public Boolean CleanedItems { get; set; }
        #endregion Public properties
    }
}
