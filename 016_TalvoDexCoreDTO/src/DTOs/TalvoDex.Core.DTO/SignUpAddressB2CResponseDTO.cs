using TalvoDex.Core.DTO.Enums;

namespace TalvoDex.Core.DTO
{
    public class SignUpAddressB2CResponseDTO : ResponseBaseDTO
    {
        /// <summary>
        /// Id of the customer
        /// </summary>
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Id of the address created
        /// </summary>
        public Guid CustomerAddressId { get; set; }

        /// <summary>
        /// Reference code of the address in Microsoft dynamic
        /// </summary>
        public string CustomerAddressReferenceCode { get; set; }
    }
}
