/*
 * Empty type that serves as the generic argument of the LoginWith2FA request and response.
 */
namespace TalvoDex.Core.DTO
{
    public class LoginWith2FADTO
    {
    }
}
