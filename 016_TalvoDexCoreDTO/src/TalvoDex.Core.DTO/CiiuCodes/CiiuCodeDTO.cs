using System;
namespace TalvoDex.Core.DTO
{
    public class CiiuCodeDTO
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        public String Code { get; set; }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public String Name { get; set; }
        /// <summary>
        /// Gets the display item formatted as: [code]-[name]
        /// </summary>
        public String DisplayCiiuCode { get => $"[{Code}]-[{Name}]"; }
        #endregion Public properties
    }
}
