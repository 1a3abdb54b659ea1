using System;

namespace TalvoDex.Core.DTO
{
    public class AllianceIntegrationRequestDTO
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the alliance name
        /// </summary>
        public string AllianceType { get; set; }
        /// <summary>
        /// Gets or sets the customer address identifier
        /// </summary>
        public Guid CustomerAddressId { get; set; }
        /// <summary>
        /// Gets or sets the device information
        /// </summary>
        public DeviceInformationDTO DeviceInformation { get; set; }
        /// <summary>
        /// Gets or sets the identifier
        /// </summary>
        public Guid Id { get; set; }
        #endregion Public properties
        #region Public constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AllianceIntegrationRequestDTO"/> class
        /// </summary>
        public AllianceIntegrationRequestDTO()
        {

        }
        #endregion Public constructors
    }
}
