/*
 * Request carrying a customer id, the client's IP and IMEI strings, and a
 * promotional-communications opt-in flag.
 */
using System;

namespace TalvoDex.Core.DTO
{
    public class UserAccountRequestDTO
    {
        public Guid CustomerId { get; set; }

        public string ClientIpaddress { get; set; }

        public string ClientImei { get; set; }

        public bool ReceivePromotionalCommunications { get; set; }
    }
}
