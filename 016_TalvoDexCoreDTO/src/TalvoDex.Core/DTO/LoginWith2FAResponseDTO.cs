/*
 * LoginWith2FA response that adds a RegId Guid to the inherited result.
 */
using Evmeria.Core.Api;
using System;

namespace TalvoDex.Core.DTO
{
    public class LoginWith2FAResponseDTO : QueryResponse<LoginWith2FADTO>
    {
        public Guid RegId { get; set; }
    }
}
