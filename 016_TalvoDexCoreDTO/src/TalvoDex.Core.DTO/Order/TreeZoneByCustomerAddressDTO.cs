/*
 * Holds a zone reference code for a customer address.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class TreeZoneByCustomerAddressDTO
    {
        public string ZoneReferenceCode { get; set; }
    }
}
