/*
 * Memberless class used as the type argument of the validate-process request and response.
 */
namespace TalvoDex.Core.DTO
{
    public class OrderManagerValidateProcessDTO
    {
    }
}
