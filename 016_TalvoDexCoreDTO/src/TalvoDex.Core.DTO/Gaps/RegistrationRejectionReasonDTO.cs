/*
 * Memberless class with no data or behaviour.
 */
namespace TalvoDex.Core.DTO
{
    public class RegistrationRejectionReasonDTO
    {
    }
}
