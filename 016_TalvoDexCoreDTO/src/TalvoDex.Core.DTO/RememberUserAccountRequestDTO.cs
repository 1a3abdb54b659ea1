/*
 * Account reminder request by mobile phone and send method, with the client's IP address and IMEI.
 */
using TalvoDex.Core.DTO.Enums;

namespace TalvoDex.Core.DTO
{
    public class RememberUserAccountRequestDTO 
    {
        public string MobilePhone { get; set; }
        public SendMethod Method { get; set; }
        public string ClientIpaddress { get; set; }
        public string ClientImei { get; set; }
    }
}
