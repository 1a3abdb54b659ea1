/*
 * Request naming an application plus a customer and a customer address, the address given both by
 * Guid and by reference code.
 */
using System;
namespace TalvoDex.Core.DTO
{
    public class CustomerFactoryRequestDTO
    {
        public string ApplicationName { get; set; }
        public Guid CustomerId { get; set; }
        public Guid CustomerAddressId { get; set; }
        public string CustomerAddressReferenceCode { get; set; }
    }
}
