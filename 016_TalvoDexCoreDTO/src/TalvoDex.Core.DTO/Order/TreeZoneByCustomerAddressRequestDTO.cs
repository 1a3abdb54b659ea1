/*
 * Asks for the zone of one customer address, by id.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class TreeZoneByCustomerAddressRequestDTO
    {
        public Guid CustomerAddressId { get; set; }
    }
}
