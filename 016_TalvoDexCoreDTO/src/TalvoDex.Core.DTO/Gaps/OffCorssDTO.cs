/*
 * Memberless class that serves as the type argument for the OffCorss request and response.
 */
namespace TalvoDex.Core.DTO
{
    public class OffCorssDTO
    {
    }
}
