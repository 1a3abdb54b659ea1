/*
 * Password reminder request: user name, whether to send the user too, and delivery method.
 */
using TalvoDex.Core.DTO.Enums;

namespace TalvoDex.Core.DTO
{
    public class RememberPasswordRequestDTO 
    {
        public string UserName { get; set; }
        public bool SendUser { get; set; }
        public SendMethod Method { get; set; }
    }
}
