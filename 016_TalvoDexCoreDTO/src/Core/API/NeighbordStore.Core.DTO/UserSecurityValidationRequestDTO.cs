/*
 * Query request that starts security validation from an identification type, an identification
 * string and an account.
 */
using Evmeria.Core.Api;

namespace TalvoDex.Core.DTO
{
    public class UserSecurityValidationRequestDTO : QueryRequest<UserSecurityValidationDTO>
    {
        public IdentificationTypeDTO IdentificationType { get; set; }
        public string Identification { get; set; }

        public Account Account { get; set; }
    }
}
