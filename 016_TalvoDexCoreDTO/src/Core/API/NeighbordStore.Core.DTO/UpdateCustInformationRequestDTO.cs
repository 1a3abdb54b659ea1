/*
 * Carries a customer's updated account, email and phone data, keyed by customer and address ids.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class UpdateCustInformationRequestDTO
    {
        public Guid CustomerId { get; set; }
        public Guid CustomerAddressId { get; set; }
        public string CustomerAccount { get; set; }
        public string Email { get; set; }
        public string FixedPhone { get; set; }
        public string MobilePhone { get; set; }
        /// <summary>
        /// This is nullable, so an update can leave the location unset.
        /// </summary>
        public long? LocationIdentifier { get; set; }
    }
}
