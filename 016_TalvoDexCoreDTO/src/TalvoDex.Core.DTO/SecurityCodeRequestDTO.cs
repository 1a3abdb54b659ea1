using System;

namespace TalvoDex.Core.DTO
{
    public class SecurityCodeRequestDTO
    {
        /// <summary>
        /// Mobile number of the client
        /// </summary>
        public string MobileNumber { get; set; }
        /// <summary>
        /// token of notification device
        /// </summary>
        public string? TokenDevice { get; set; }
        /// <summary>
        /// server identifier
        /// </summary>
        public Guid SystemDefId { get; set; }
    }
}
