/*
 * One contact value for a customer address, tagged with the SendMethod enum value it belongs to.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class CustomerContactInformationDTO
    {
        public Guid CustomerAddressId { get; set; }
        public TalvoDex.Core.DTO.Enums.SendMethod SendMethod { get; set; }
        public string Value { get; set; }
    }
}
