/*
 * Memberless class with no data or behaviour of its own.
 */
namespace TalvoDex.Core.DTO
{
    public class RegistrationRequestStatusDTO
    {
    }
}
