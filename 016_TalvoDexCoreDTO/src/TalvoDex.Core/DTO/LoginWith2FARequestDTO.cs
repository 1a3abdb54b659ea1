/*
 * LoginWith2FA request that carries only an email.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class LoginWith2FARequestDTO : QueryRequest<LoginWith2FADTO>
    {
        public string Email { get; set; }

    }
}
