/*
 * Request type for sign-up selection items that declares no members.
 */
namespace TalvoDex.Core.DTO
{
    public class SignUpSelectionItemsRequestDTO
    {
    }
}
