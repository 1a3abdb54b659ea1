/*
 * Empty payload type, used as the generic argument of the security-validation request and response
 * classes.
 */
using TalvoDex.Core.Shared.Enums;

namespace TalvoDex.Core.DTO
{
    public class UserSecurityValidationDTO
    {
    }
}
