/*
 * Memberless class used as the type argument of the process-command request and response.
 */
namespace TalvoDex.Core.DTO
{
    public class OrderManagerProcessCommandDTO
    {
    }
}
