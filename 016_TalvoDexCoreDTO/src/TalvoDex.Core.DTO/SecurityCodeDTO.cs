/*
 * Security code payload type that declares no members, only a parameterless constructor.
 */
namespace TalvoDex.Core.DTO
{
    public class SecurityCodeDTO
    {
        public SecurityCodeDTO()
        {
        }
    }
}
