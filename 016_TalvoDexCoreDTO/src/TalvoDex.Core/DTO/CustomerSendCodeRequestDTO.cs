/*
 * Send-code request that adds the target customer address id to the fields of SendCodeRequestDTO.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class CustomerSendCodeRequestDTO : SendCodeRequestDTO
    {
        public Guid CustomerAddressId { get; set; }
    }
}
