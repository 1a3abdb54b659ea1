/*
 * Memberless class serving as the type argument of the external-order request and response.
 */
namespace TalvoDex.Core.DTO
{
    public class OrderManagerExternalDTO
    {
    }
}
